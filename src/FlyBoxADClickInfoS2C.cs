/*
 * Reply with two flags on interstitial and native ad claim state.
 */
using UnityEngine;

public class FlyBoxADClickInfoS2C
{
    public bool is_instl; //是否有插屏广告是否领取
    public bool is_flow; //是否有原生广告是否领取
}
