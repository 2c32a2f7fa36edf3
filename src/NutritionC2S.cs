/*
 * Nutrition request adding scene, apple type and ad type to the rewarded-ad fields; both enums are
 * sent as their name strings.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class NutritionC2S : RewardAdC2S
{
    [JsonProperty] public string pos; //场景
    /// <summary>
    /// Defaults to red; getting the value parses the stored name, and an unknown name throws.
    /// </summary>
    [JsonIgnore] public Apple.AppleType Mode { get { return (Apple.AppleType)Enum.Parse(typeof(Apple.AppleType), mode); } set { this.mode = value.ToString(); } }
    [JsonProperty] private string mode = Apple.AppleType.red.ToString();
    /// <summary>
    /// Defaults to none, with the same parse rule as Mode.
    /// </summary>
    [JsonIgnore] public Constant.AdType Ad_type { get { return (Constant.AdType)Enum.Parse(typeof(Constant.AdType), ad_type); } set { this.ad_type = value.ToString(); } }
    [JsonProperty] private string ad_type = Constant.AdType.none.ToString();
}
