/*
 * Task reward reply whose reward JObject maps reward keys to amounts.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class TaskRewardS2C
{
    [JsonProperty] public JObject reward; //奖励对象 (Dictionary<Constant.RewardKey, int>/JObjectToRewardItem)
}
