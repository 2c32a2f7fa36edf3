/*
 * Info request sending the apple type as a name string, golden by default.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class NutritionInfoC2S : NetMessageC2S
{
    [JsonIgnore] public Apple.AppleType Mode { get { return (Apple.AppleType)Enum.Parse(typeof(Apple.AppleType), mode); } set { this.mode = value.ToString(); } }
    [JsonProperty] private string mode = Apple.AppleType.golden.ToString();
}
