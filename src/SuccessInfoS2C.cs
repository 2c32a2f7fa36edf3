using UnityEngine;

public class SuccessInfoS2C
{
    public int gold; //金币数量
    public string pos; //场景
    public int ad_count; //广告加倍 是否展示广告
    public int sub_level_score; //关卡内的分数
    public int sur_plus_score; //扣除缩减后的剩余分数
}
