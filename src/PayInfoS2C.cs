/*
 * Payment info reply with a list of purchase options plus a daily count, amounts, gold, exchange
 * rate and description.
 */
using UnityEngine;

public class PayInfoS2C
{
    [SerializeField]
    public Item[] list;
    public int day_times;
    public float amount;
    public int coupon;
    public long gold;
    public int exchange_rate;
    public string desc;

    [SerializeField]
    public class Item
    {
        public int id;
        public int gold;
        public int coupon;
        public float amount;
        public string desc;
    }
}
