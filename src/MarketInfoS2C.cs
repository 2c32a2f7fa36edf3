/*
 * Market reply listing owned counts per apple type, with a linear lookup by type.
 */
using UnityEngine;

public class MarketInfoS2C
{
    public MarketItem[] items;
    public MarketItem GetItemData(Apple.AppleType appleType)
    {
        // Returns the first matching item; items must be non-null here.
        for(int i = 0; i < items.Length; i++)
        {
            if(items[i].mode == appleType)
            {
                return items[i];
            }
        }
        // Null when no item has that type, so callers must check the result.
        return null;
    }
    public class MarketItem
    {
        public Apple.AppleType mode;
        public int owned;
    }
}
