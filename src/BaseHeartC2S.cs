/*
 * Request sending the scene and the target fruit id as plain public fields.
 */
using UnityEngine;

public class BaseHeartC2S : NetMessageC2S
{
    public string pos; //场景
    public int target_id; //收获果id
}
