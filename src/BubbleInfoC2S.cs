/*
 * Request type with no fields, so its serialized body carries no values.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class BubbleInfoC2S : NetMessageC2S
{

}
