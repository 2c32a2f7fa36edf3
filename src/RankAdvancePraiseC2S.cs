/*
 * Praise request naming the uid to praise.
 */
using UnityEngine;

public class RankAdvancePraiseC2S : NetMessageC2S
{
    public int praise_uid; //给谁点赞
}
