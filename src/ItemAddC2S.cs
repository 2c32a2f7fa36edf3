/*
 * Item purchase request; mode is sent as an int, with ItemAddMode naming values 0 and 1.
 */
using UnityEngine;

public class ItemAddC2S : NetMessageC2S
{
    public enum ItemAddMode
    {
        gold = 0, //钻石购买
        ad = 1 //看广告购买
    }
    public int mode;
    public string item_name;
}
