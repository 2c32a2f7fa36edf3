/*
 * Pool claim reply with the gold gained and refreshed pool info.
 */
using UnityEngine;

public class PoolGoldReceiveS2C
{
    public int gold;
    public PoolGoldInfoS2C pool_gold_info;
}
