/*
 * Level-end check request with diamond count, level score and a two-dimensional target count
 * array.
 */
using UnityEngine;

public class CheckOverC2S : NetMessageC2S
{
    public int diamond; //钻石数量
    public int score; //关卡占用的分数
    public int[,] had_targets; //没有变化的种子果数量(用于解锁新种子果)
}
