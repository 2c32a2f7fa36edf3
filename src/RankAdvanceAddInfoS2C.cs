/*
 * Reply with a page of extra rank items and its page number.
 */
using UnityEngine;

public class RankAdvanceAddInfoS2C
{
    public RankAdvanceInfoS2C.Item[] ranks; //更多好友排行信息
    public int page; //当前页
}
