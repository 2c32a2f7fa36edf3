using UnityEngine;

public class PoolGoldAddLimitC2S : NetMessageC2S
{
    /// <summary>
    /// Same ad revenue fields as RewardAdC2S, plus platform.
    /// </summary>
    public float ecpm; //广告收益
    public string ad_platform; //接入平台(聚合平台)
    public string sub_ad_platform; //接入平台(下级投放平台)
    public string platform; //品牌商
    public string group; //广告组
    public string plan; //计划

}
