/*
 * Collect request adding scene, slot index and an ad type to the rewarded-ad fields.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class CollectC2S : RewardAdC2S
{
    [JsonProperty] public string pos; //场景
    [JsonProperty] public int index; //位置
    /// <summary>
    /// Wraps the private string; Enum.Parse throws if it holds an unknown name.
    /// </summary>
    [JsonIgnore] public Constant.AdType Ad_type { get { return (Constant.AdType)Enum.Parse(typeof(Constant.AdType), ad_type); } set { this.ad_type = value.ToString(); } }
    /// <summary>
    /// Sent as the enum member's name, none by default.
    /// </summary>
    [JsonProperty] private string ad_type = Constant.AdType.none.ToString();
}
