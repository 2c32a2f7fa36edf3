/*
 * Sell request with a count and the apple type sent as its name, red by default.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class MarketSellC2S : NetMessageC2S
{
    /// <summary>
    /// An unknown stored name makes Enum.Parse throw.
    /// </summary>
    [JsonIgnore] public Apple.AppleType Mode { get { return (Apple.AppleType)Enum.Parse(typeof(Apple.AppleType), mode); } set { this.mode = value.ToString(); } }
    [JsonProperty]public int count;
    [JsonProperty] private string mode = Apple.AppleType.red.ToString();
}
