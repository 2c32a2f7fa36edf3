/*
 * Defines the JSON message shapes exchanged with the game server. Request types derive from
 * NetMessageC2S, and responses are plain classes whose public fields carry the server's key names.
 * UserInfoConfS2C is the central user-state snapshot: it is reused unchanged as the turntable
 * reply and embedded in the stage reward reply. It offers lookups that scan its per-fruit arrays
 * by Apple.AppleType. Task entries keep their action parameters as raw JSON until a caller asks
 * for a typed view.
 */
using System;
using UnityEngine;

public class StageBaseRewardC2S : NetMessageC2S
{
    public int mode;
    public float ecpm;
    public string ad_platform;
    public string sub_ad_platform;
    public string platform;
    public string group;
    public string plan;
    public long ts;
}

/// <summary>
/// Reply to the stage reward request: the granted reward plus a full UserInfoConfS2C snapshot in
/// the same message.
/// </summary>
public class StageBaseRewardS2C
{
    public RewardItem reward;
    public UserInfoConfS2C user_info;

    /// <summary>
    /// Inherits pre_reward and incr_rate from UpTaskS2C, so a stage reward carries those figures
    /// next to gold and pool_gold.
    /// </summary>
    public class RewardItem : UpTaskS2C
    {
        public int gold;
        public int pool_gold;
    }
}

public class TaskInfoC2S : NetMessageC2S
{
    public int uid;
    public string product;
    public int conf_ver;
    public int[] ids;
}

public class TaskInfoS2C
{
    public int version;
    public UserDataItem user_data;
    public InfoItem[] list;

    public class UserDataItem
    {
        public int asset;
        public int coupon;
    }

    public class InfoItem
    {
        public int task_id;
        public string title;
        public string sub_title;
        public string tips;
        public bool detail;
        public int task_type;
        public int group;
        public string action_type;
        public string action_name;
        /// <summary>
        /// JsonProperty lets Newtonsoft fill this private field from the reply; it stays an untyped
        /// JObject, and callers read it only through GetActionParam.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        private Newtonsoft.Json.Linq.JObject action_param;
        public int times_total;
        public int times_crt;
        public int pro_total;
        public int pro_crt;
        public string button;
        public bool received;
        public bool finished;

        public class RewardItem
        {
            public int asset;
            public int coupon;
        }

        public RewardItem reward;

        /// <summary>
        /// Turns action_param back into JSON text and deserializes it as T, so each caller picks
        /// the type it needs; e.g. {"url":"x"} read into a class with a url field fills that field.
        /// Needs action_param to be present in the reply.
        /// </summary>
        public T GetActionParam<T>()
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(action_param.ToString());
        }
    }
}

public class TurntableReceiveC2S : NetMessageC2S
{
    public string pos;
    public string reward_key;
}

/// <summary>
/// Adds no fields, so a turntable reply is exactly a full user snapshot.
/// </summary>
public class TurntableReceiveS2C : UserInfoConfS2C
{

}

/// <summary>
/// Figures shared by every reply class that inherits from it.
/// </summary>
public class UpTaskS2C
{
    public int pre_reward;
    public int incr_rate;
}

/// <summary>
/// Full user state; its per-fruit arrays are searched by their mode field, not by position.
/// </summary>
public class UserInfoConfS2C
{
    public TreeFruitItem[] tree_fruit;
    public Config config;
    public float amount;
    public long total_gold;
    public long used_gold;
    public long total_coupon;
    public long used_coupon;
    public long ts;
    public long sun_incr_time;
    public bool show_xianwan;
    public bool show_mgxq;
    public bool show_cpd;
    public bool is_show_zql;
    public bool is_show_wx_read;
    public int is_new_user;
    public bool show_instl;
    public bool show_doudou;
    public OwnedFruitItem[] owned_fruit;
    public int[] sun_fall;
    public GrowthFluidItem[] growth_fluid;
    [SerializeField]
    public InsterRedPacketsInfo[] instl_red_packets;
    [SerializeField]
    public BadgeItem[] badges;
    public int total_diamond;
    public int used_diamond;
    public int level;
    public int max_level;
    public int yesterday_pool_gold;
    public int today_pool_gold;
    public int max_pool_gold;
    /// <summary>
    /// The -1 initializer survives when the reply omits this key, so callers see a value distinct
    /// from 0.
    /// </summary>
    public int fly_box_left_time = -1;
    public PropsItem[] props;
    public int score;
    public LevelConf level_conf;

    [SerializeField]
    public OnlineRedPacketsInfo[] red_packets = new OnlineRedPacketsInfo[0];

    // 游戏状态
    public int game_state = (int)GameState.def;

    /// <summary>
    /// Scans owned_fruit in order and returns the count of the first entry whose mode matches;
    /// returns 0, not null, when that fruit is absent.
    /// </summary>
    public int GetFruitNum(Apple.AppleType appleType)
    {
        foreach (OwnedFruitItem item in owned_fruit)
        {
            if (item.mode == appleType)
            {
                return item.count;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns the progress array of the first config.fruit_config entry with this mode, or null
    /// when none matches.
    /// </summary>
    public float[] GetFruitProgressConfig(Apple.AppleType appleType)
    {
        foreach (FruitConfigItem item in config.fruit_config)
        {
            if (item.mode == appleType)
            {
                return item.progress;
            }
        }

        return null;
    }

    /// <summary>
    /// Same first-match scan as GetFruitProgressConfig, but returns the whole entry so sell_gold is
    /// available too.
    /// </summary>
    public FruitConfigItem GetFruitConfig(Apple.AppleType appleType)
    {
        foreach (FruitConfigItem item in config.fruit_config)
        {
            if (item.mode == appleType)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Index-based scan of growth_fluid with the same first-match rule; null when the fruit has no
    /// entry.
    /// </summary>
    public GrowthFluidItem GetGrowthFluidData(Apple.AppleType appleType)
    {
        for (int i = 0; i < growth_fluid.Length; i++)
        {
            if (growth_fluid[i].mode == appleType)
            {
                return growth_fluid[i];
            }
        }

        return null;
    }

    public class TreeFruitItem
    {
        public Apple.AppleType mode;
        public float[] progress;
    }

    [Serializable]
    public class Config
    {
        public float fruit_count;
        public FruitConfigItem[] fruit_config;
        public float sun_fall_duration;
        public SunSpeedItem sun_speed;
        public float sun_heap_capacity;
        public float sun_min_collect;
        public float sun_heap_collect_rate;
        public float water_product_interval;
        public float water_product_speed;
        public float water_day_capacity;
        public float water_drop_max;
        public float water_drop_capacity;
    }

    public class SunSpeedItem
    {
        public float second;
        public int count;
    }

    public class FruitConfigItem
    {
        public Apple.AppleType mode;
        public int sell_gold;
        public float[] progress;
    }

    public class GrowthFluidItem
    {
        public Apple.AppleType mode;
        public int count;
        public float left_second;
    }

    public class OwnedFruitItem
    {
        public Apple.AppleType mode;
        public int count;
    }

    public class InsterRedPacketsInfo
    {
        public int id;
        public float total_red_packet;
        public float remainder_red_packet;
        public float duration;
        public long left_seconds;
        public RewardItem reward;
    }

    public class RewardItem
    {
        public int gold;
    }

    /// <summary>
    /// Read through game_state as ints: def is 0 and fail is 1.
    /// </summary>
    public enum GameState
    {
        def,
        fail
    }

    public class LevelConf
    {
        public int score;
    }

    public class OnlineRedPacketsInfo
    {
        // 红包id
        public int id;

        public float left_seconds;

        public float duration;

    }

    public class MedalItem
    {
        public string medal;
        public int level;
    }

    [SerializeField]
    public class BadgeItem
    {
        [SerializeField]
        public string pos;

        [SerializeField]
        public bool has_badge;

    }


    public class PropsItem
    {
        public int propsId;
        public int count;
    }

}
