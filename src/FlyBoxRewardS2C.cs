/*
 * Reply carrying only the gold amount from the fly box reward.
 */
using UnityEngine;

public class FlyBoxRewardS2C
{
    public int gold; //金钱
}
