using UnityEngine;

public class FlyBoxRewardC2S : NetMessageC2S
{
    /// <summary>
    /// Only 0 and 1 are described: a normal multiplied claim, or topping up the bag.
    /// </summary>
    public int mode; //领取模式 0-飞机盒普通关卡倍领取 1-使用飞机盒补足背包剩余
}
