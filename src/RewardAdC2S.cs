/// <summary>
/// Base for requests that report ad revenue. Subclasses add their own fields.
/// </summary>
public class RewardAdC2S : NetMessageC2S
{
    public float ecpm; //广告收益
    public string sub_ad_platform; //接入平台(下级投放平台)
    public string ad_platform; //接入平台(聚合平台)
    public string plan; //计划
    public string group; //广告组
}
