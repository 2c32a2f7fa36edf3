/*
 * Invite summary reply with link, totals, today's gold, and separate lists of followers and
 * disciples. FollowerItem and DiscipleItem have identical fields but are distinct types, so one
 * cannot be assigned to the other.
 */
using UnityEngine;

public class InviteInfoS2C
{
    public string avatar;
    public string invite_url;
    public long total_gold;
    public int total_follower;
    public int total_disciple;
    public int today_follower_gold;
    public int today_disciple_gold;
    public FollowerItem[] followers;
    public DiscipleItem[] disciples;
    public class FollowerItem
    {
        public string avatar;
        public string name;
        public int gold;
    }
    public class DiscipleItem
    {
        public string avatar;
        public string name;
        public int gold;
    }
}
