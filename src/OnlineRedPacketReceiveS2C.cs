/*
 * Claim reply with the reward and its task progress, plus refreshed user stats.
 */
using UnityEngine;

public class OnlineRedPacketReceiveS2C
{
    public RewardItem reward; //奖励信息
    public UserInfoConfS2C user_info; //最新游戏统计信息
    public class RewardItem : UpTaskS2C
    {
        public int gold; //获得的金额
        public int pool_gold; //奖池信息
    }
}
