/*
 * Praise reply with both users' gold and the new praise count.
 */
using UnityEngine;

public class RankAdvancePraiseS2C
{
    public int reward; //获得的金币
    public int reward_praised; //被赞的用户当前获得的金币
    public int praise_count; //赞数

}
