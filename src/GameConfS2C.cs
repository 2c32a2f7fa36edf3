/*
 * Game config reply with feature switches stored as ints, plus two JSON strings, full_ad_conf and
 * inster_ad_conf, that are parsed only when a getter is called. Each of the three full-ad getters
 * re-parses full_ad_conf with JObject.Parse and reads one section, so every call pays for a full
 * parse, and a null string or a missing key throws. GetInsterAdConfData deserializes
 * inster_ad_conf into InsterAdConf and copies each entry into a fresh list.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class GameConfS2C
{
    public int pre_load_stage; //预加载关卡
    public float full_video_duration; //全屏视频最小播放时间
    public int show_protocol; //是否显示用户协议
    public int disagree_protocol_exit; //用户不同意退出
    public int is_open_install_permission; //是否开启自装权限
    public int withdraw_stage; //升级关卡
    public int full_video_step_stage; //逐步加载全屏关卡
    public int reward_help; //开启客服入口
    public int prestore_level; //开启预存关卡
    public int is_approve; //审核状态
    public int is_setting; //开启设置功能
    public int[] pool_gold_ids; //奖池随机金额
    public int is_i_red; //开启加息工具
    public int is_o_red; //开启秒收工具
    public int is_more_gold; //开启额外奖励
    public string file_name; //加载方式配置文件名
    /// <summary>
    /// JSON text holding normal_reward, restart and restart_over sections, re-parsed on every
    /// full-ad getter call.
    /// </summary>
    public string full_ad_conf; //全屏广告加载配置
    public long ts; //服务器时间
    /// <summary>
    /// JSON text with a data array, parsed by GetInsterAdConfData.
    /// </summary>
    public string inster_ad_conf; //插屏广告加载配置

    /// <summary>
    /// 获取全屏广告加载延时配置
    /// </summary>
    /// <returns></returns>
    public FullAdDelayConfItem GetFullAdConfNormalReward()
    {
        // Example: a full_ad_conf of {"normal_reward":{"max":3,"delay":5}} yields max 3 and delay
        // 5; other sections are ignored here.
        var fullAdConf = JObject.Parse(this.full_ad_conf);
        // Both keys must exist under normal_reward; a missing one makes the indexer return null
        // and the next access throws.
        return new FullAdDelayConfItem { max = fullAdConf["normal_reward"]["max"].Value<int>(), delay = fullAdConf["normal_reward"]["delay"].Value<int>() };
    }

    /// <summary>
    /// 获取全屏广告加载延时配置2
    /// </summary>
    /// <returns></returns>
    public FullAdRateConfItem GetFullAdConfRestart()
    {
        var fullAdConf = JObject.Parse(this.full_ad_conf);
        // The rate is read as a float, so a value like 0.5 is kept, while delay stays an int.
        return new FullAdRateConfItem { rate = fullAdConf["restart"]["rate"].Value<float>(), delay = fullAdConf["restart"]["delay"].Value<int>() };
    }

    /// <summary>
    /// 获取全屏广告加载延时配置3
    /// </summary>
    /// <returns></returns>
    public FullAdRateConfItem GetFullAdConfRestartOver()
    {
        var fullAdConf = JObject.Parse(this.full_ad_conf);
        // Same shape as restart, but read from the restart_over section.
        return new FullAdRateConfItem { rate = fullAdConf["restart_over"]["rate"].Value<float>(), delay = fullAdConf["restart_over"]["delay"].Value<int>() };
    }

    /// <summary>
    /// 获取插屏广告配置数据列表
    /// </summary>
    /// <returns></returns>
    public List<GameConfS2C.InsterAdConfItem> GetInsterAdConfData()
    {
        // A null inster_ad_conf makes deserialization throw; a null data array makes the loop
        // below throw, and an empty one returns an empty list.
        var insterAdConf = JsonConvert.DeserializeObject<InsterAdConf>(this.inster_ad_conf).data;
        List<InsterAdConfItem> ls = new List<InsterAdConfItem>();
        foreach (var x in insterAdConf)
        {
            // Each entry becomes a new item with the same id, delay and rate, keeping the order of
            // the data array.
            ls.Add(new InsterAdConfItem { id = x.id, delay = x.delay, rate = x.rate });
        }
        return ls;
    }

    [SerializeField]
    public class InsterAdConf
    {
        /// <summary>
        /// The JSON key data must hold an array of objects with id, rate and delay.
        /// </summary>
        [JsonProperty]
        public InsterAdConfItem[] data;
    }

    [SerializeField]
    public class InsterAdConfItem
    {
        [JsonProperty]
        public int id;
        [JsonProperty]
        public float rate;
        [JsonProperty]
        public int delay;
    }

    /// <summary>
    /// Result shape for the normal_reward section, built by GetFullAdConfNormalReward.
    /// </summary>
    public class FullAdDelayConfItem
    {
        public int max;
        public int delay;
    }

    /// <summary>
    /// Result shape shared by the restart and restart_over sections.
    /// </summary>
    public class FullAdRateConfItem
    {
        public float rate;
        public int delay;
    }
}
