using UnityEngine;

public class PayHistoryS2C
{
    public long time; //充值完成时间
    public string name; //充值名字
    public long gold;
    public long count;
    public long coupon;
    public float amount; //充值获得金币
    public string desc; //描述
    /// <summary>
    /// Only 1 and 5 are described: purchased, and diamonds passed through.
    /// </summary>
    public int status; //是否获取充值金额 1-已购买 5-透传钻石
}
