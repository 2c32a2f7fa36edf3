/*
 * Request naming the slot index whose sun info is asked for.
 */
using UnityEngine;

public class CollectSunInfoC2S : NetMessageC2S
{
    public int index; //位置
}
