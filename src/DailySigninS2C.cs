/*
 * Sign-in reply carrying ad counts, updated stats, the reward and the sign list.
 * ToDailySigninInfoS2C copies the two counts and the list into a new DailySigninInfoS2C and leaves
 * user_info and reward behind.
 */
using UnityEngine;

public class DailySigninS2C
{
	public int ad_count;    //签到可获取广告总次数
    public int remainder_ad_count; //剩余获取广告次数
    public UserInfoConfS2C user_info; //更新统计信息
    public Reward reward;//签到奖励信息
    public DailySigninInfoS2C.SignItem[] sign_list; //日签列表信息

    public class Reward : UpTaskS2C
    {
        public int gold;    //金币
        public int pool_gold;    //奖池金额
        public int coupon;  //钻+小费信息
    }

    /// <summary>
    /// 获取数据并重构数据对象
    /// </summary>
    /// <returns></returns>
    public DailySigninInfoS2C ToDailySigninInfoS2C()
    {
        // The sign_list array reference is shared rather than copied, so changes to its items show
        // through both objects.
        return new DailySigninInfoS2C
        {
            ad_count = this.ad_count,
            remainder_ad_count = this.remainder_ad_count,
            sign_list = this.sign_list
        };
    }
}
