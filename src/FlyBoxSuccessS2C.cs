using UnityEngine;

public class FlyBoxSuccessS2C
{
    public int gold; //金币
    public int times; //关卡难度
    /// <summary>
    /// rate is both the multiplier and the flag for showing an ad.
    /// </summary>
    public int rate; //倍数(是否展示广告)
}
