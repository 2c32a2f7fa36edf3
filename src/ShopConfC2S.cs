/*
 * Shop config request keyed by level id.
 */
using UnityEngine;

public class ShopConfC2S : NetMessageC2S
{
    public int level_id;
}
