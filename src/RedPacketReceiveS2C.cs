/*
 * Red packet reply with task progress, gold gained and game stats.
 */
using UnityEngine;

public class RedPacketReceiveS2C : UpTaskS2C
{
    public int gold; //获得的金额
    public UserInfoConfS2C game_info; //游戏统计信息
}
