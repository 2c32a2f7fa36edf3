/*
 * Online red packet claim adding packet id and user id to the ad fields.
 */
using UnityEngine;

public class OnlineRedPacketReceiveC2S : RewardAdC2S
{
    public int id; //领取红包id
    public int uid; //用户id
}
