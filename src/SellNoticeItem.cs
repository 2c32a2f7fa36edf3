/*
 * One sell notice row with user, fruit mode, count, amount and gold.
 */
using UnityEngine;

public class SellNoticeItem
{
    public int uid;
    public string avatar;
    public string name;
    public string mode;
    public int count;
    public float amount;
    public int gold;
}
