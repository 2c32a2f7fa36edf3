using UnityEngine;

/// <summary>
/// Holds ad slot ids and reward settings, as sent inside TurntableRunS2C.ad.
/// </summary>
public class ADConfig
{
    public string flow_slot_id;//信息流广告广告
    public string instl_slot_id;//插屏广告广告id
    public string reward_slot_id;//激励视频广告id
    public string fullvideo_slot_id;//全屏视频广告id
    public int reward_type; //激励类型
    public string button_text; //卡片按钮文案(预加载时使用)
}
