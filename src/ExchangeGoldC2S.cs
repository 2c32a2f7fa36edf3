using UnityEngine;

public class ExchangeGoldC2S : NetMessageC2S
{
    /// <summary>
    /// Only base and ad are described for mode.
    /// </summary>
    public string mode;    //金币类型 base-正常金币 ad-广告金币
    public float ecpm; //广告收益
    public string ad_platform; //接入平台(聚合平台)
    public string sub_ad_platform; //接入平台(下级投放平台)
    public string platform; //品牌商
    public string group; //广告组
    public string plan; //计划
}
