using UnityEngine;

public class TurntableRunS2C
{
    public int spin_id;	//随机数
    public string reward_key;	//物品配置key
    public string pos;
    public int rate;	//倍数
    public int rate_count;	//随机倍数总数
    /// <summary>
    /// Ad slot settings for the native ad shown with the result.
    /// </summary>
    public ADConfig ad; //原生广告信息
}
