using UnityEngine;

//激励视频回调数据
public class RewardAdCbData
{
    public float ecpm; //广告收益
    public string sub_ad_platform; //接入平台(下级投放平台)
    public string ad_platform; //接入平台(聚合平台)
    public string plan; //计划
    public string group; //广告组
    /// <summary>
    /// Client-only flag. The other fields match RewardAdC2S.
    /// </summary>
    public bool is_complete; //是否完播激励视频(仅客户端展示广告用)
}
