/*
 * Sell reply with task progress, game stats, and a reward JObject readable by JObjectToRewardItem.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MarketSellS2C : UpTaskS2C
{
    public UserInfoConfS2C game_info;
    [JsonProperty] public JObject reward; //奖励对象 (Dictionary<Constant.RewardKey, int>/JObjectToRewardItem)
}
