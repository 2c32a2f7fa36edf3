using UnityEngine;

public class DailySigninInfoS2C
{
    public class SignItem
    {
        public int day;     //天数
        public int coupon;  //钻石
        public int gold;    //金币
        public bool status; //日签状态-0-未领取 1-领取
    }
    /// <summary>
    /// Total and remaining ad counts. DailySigninS2C returns the same pair.
    /// </summary>
    public int ad_count; //签到可获取广告总次数
    public int remainder_ad_count; //剩余获取广告次数
    public SignItem[] sign_list; //日签列表信息
}
