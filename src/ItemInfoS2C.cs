/*
 * Reply with an item's count and price.
 */
using UnityEngine;

public class ItemInfoS2C
{
    public int count;
    public int price;
}
