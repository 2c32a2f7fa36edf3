/*
 * Sign-in request adding the day and remaining ad count to the rewarded-ad fields.
 */
using UnityEngine;

public class DailySigninC2S : RewardAdC2S
{
    public int day; //签到的天数
    public int remainder_adCount; //剩余的可以获取广告的天数
}
