/*
 * Reply with the sun amount and a tip string shown to the player.
 */
using UnityEngine;

public class CollectSunInfoS2C
{
    public int count; //阳光
    public string tips; //大字黄色提示
}
