/*
 * Reward reply with a reward JObject, an interstitial flag, a rate and inherited task progress.
 * RewardItem is a separate typed shape holding one reward with its own task progress.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public class RewardS2C : UpTaskS2C
{
    public class RewardItem
    {
        public Constant.RewardKey rewardType; //奖励类型
        public int rewardNum; //奖励数量
        public UpTaskS2C upTaskS2C; //任务完成进度信息
    }

    [JsonProperty] public JObject reward; //奖励对象 (Dictionary<Constant.RewardKey, int>/JObjectToRewardItem)
    public bool show_instl; //是否显示插屏
    public int rate; //展示概率
}
