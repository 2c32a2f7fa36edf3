/*
 * Shop entry with a props id and its price as a string.
 */
using UnityEngine;

public class ShopConfItemS2C
{
    public int props_id;
    public string price;
}
