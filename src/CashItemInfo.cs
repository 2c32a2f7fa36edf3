/*
 * Plain data for one withdrawal option, filled by the pads from server items and read by the
 * tiles; the three string constants are possible cash mode values.
 */
using UnityEngine;

public class CashItemInfo
{
    public static readonly string MODE_OPEN = "open";
    public static readonly string MODE_ORDER = "order";
    public static readonly string MODE_ORDEROPEN = "order_open";

    public int id;
    public string cashMode;
    public float money;
    public int gold;
    public int coupon;
    public int clockInDays;
    public int weigh;
    public string cashDesc;
    public bool disabled;

}
