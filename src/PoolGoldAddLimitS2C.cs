using UnityEngine;

public class PoolGoldAddLimitS2C
{
    /// <summary>
    /// Gold granted now, reported apart from what stays in the pool.
    /// </summary>
    public int gold; //获得金币
    public int pool_gold; //奖池大小
    public int today_pool_gold; //今日可领取金额
    public int pool_gold_max; //奖池累积最大值
    public int scale_count; //奖池增长次数
}
