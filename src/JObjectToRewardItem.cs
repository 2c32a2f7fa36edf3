/*
 * Turns a reward JObject into UI reward items, keeping only entries whose integer value is above
 * zero, in the object's key order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class JObjectToRewardItem
{
    public static ReceiveCompleteUI.UIParams.RewardItem[] GetReward(JObject jo)
    {
        List<ReceiveCompleteUI.UIParams.RewardItem> ls = new List<ReceiveCompleteUI.UIParams.RewardItem>();
        foreach (var kvp in jo)
        {
            // Zero or negative amounts are dropped; a value that cannot convert to int makes
            // Value<int> throw.
            if (kvp.Value.Value<int>() > 0)
            {
                // Each key must match a Constant.RewardKey name exactly, or Enum.Parse throws.
                // Example: two keys with values 50 and 0 give one item with rewardNum 50.
                ls.Add(new ReceiveCompleteUI.UIParams.RewardItem {rewardNum = kvp.Value.Value<int>(), rewardType = (Constant.RewardKey)Enum.Parse(typeof(Constant.RewardKey), kvp.Key)});
            }           
        }
        return ls.ToArray();
    }
}
