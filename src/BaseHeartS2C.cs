/*
 * Server reply holding the amount just added to the pool and the new pool total.
 */
using UnityEngine;

public class BaseHeartS2C
{
    public int add_pool_gold; //当前增加的奖池
    public int pool_gold; //当前奖池金币
}
