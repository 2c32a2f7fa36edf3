using UnityEngine;

/// <summary>
/// Same pool fields as PoolGoldAddLimitS2C, plus the total and a free-claim flag.
/// </summary>
public class PoolGoldInfoS2C
{
    public int total_gold; //当前总金额
    public int pool_gold; //奖池大小
    public int pool_gold_max; //奖池累积最大值
    public int scale_count; //奖池增长次数
    public bool free_collection; //是否免费领取
}
