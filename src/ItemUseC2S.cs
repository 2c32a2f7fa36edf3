/*
 * Request naming the item to use.
 */
using UnityEngine;

public class ItemUseC2S : NetMessageC2S
{
    public string item_name;
}
