using UnityEngine;

/// <summary>
/// Carries the ad revenue fields from RewardAdC2S.
/// </summary>
public class TaskRewardC2S : RewardAdC2S
{
    public string product; //领取的勋章
    public int uid; //领取的勋章
    public int task_id; //任务id
    public int conf_ver; //配置版本
    public string param; //参数
}
