/*
 * Red packet reply with final gold and refreshed game stats.
 */
using UnityEngine;

public class InsterRedPacketReceiveS2C
{
    public RewardItem reward; //奖励信息
    public UserInfoConfS2C game; //最新游戏统计信息
    public class RewardItem
    {
        public int gold; //最终金币值
    }
}
