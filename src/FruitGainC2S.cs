/*
 * Fruit gain request sending an index and the apple type as its name string.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class FruitGainC2S : NetMessageC2S
{
    [JsonProperty] public int index;
    /// <summary>
    /// Parses the stored name back into the enum; an unknown name throws.
    /// </summary>
    [JsonIgnore] public Apple.AppleType Mode { get { return (Apple.AppleType)Enum.Parse(typeof(Apple.AppleType), mode); } set { this.mode = value.ToString(); } }
    [JsonProperty] private string mode = Apple.AppleType.golden.ToString();
}
