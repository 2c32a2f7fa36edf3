/*
 * Win reply with gold, scene and an ad count value.
 */
using UnityEngine;

public class GameWinS2C
{
    public int gold;
    public string pos;
    public int ad_count;
}
