using UnityEngine;

public class ExchangeGoldInfoS2C
{
    public float amount; //兑换数值
    public int total_gold; //总转换金额
    public int used_gold; //总领取金额
    public int total_diamond; //钻石转换金额
    public int used_diamond; //已用钻石金额
    public int cost; //兑换费用(钻石)
    public int base_reward; //基础每次获得的金币
    public int base_used; //基础已使用
    /// <summary>
    /// The base_* and ad_* fields form two parallel quota sets, one per ExchangeGoldC2S mode.
    /// </summary>
    public int base_total; //基础可用次数
    public int ad_reward; //广告每次获得的金币
    public int ad_used; //广告已使用
    public int ad_total; //广告可用次数
}
