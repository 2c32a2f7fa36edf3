/*
 * Config request sending the channel name and numeric version code.
 */
using UnityEngine;

public class GameConfC2S : NetMessageC2S
{
    public string channel; //渠道名称
    public int version_code; //版本号
}
