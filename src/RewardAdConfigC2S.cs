/*
 * Request for rewarded ad config, sending only the scene.
 */
using UnityEngine;

public class RewardAdConfigC2S : NetMessageC2S
{
    public string pos;
}
