/*
 * Reply with fruit price, bag count and an ad rate value.
 */
using UnityEngine;

public class FruitGainInfoS2C
{
    public int fruit_price;
    public int bag_count;
    public int ad_rate;
}
