/*
 * Invite record reply with a gold total and an array of record items.
 */
using UnityEngine;

public class InviteRecordS2C
{
    public int gold;
    public RecordItem[] items;
    public class RecordItem
    {
        public long time;
        public long category;
        public string name;
        public long count;
    }
}
