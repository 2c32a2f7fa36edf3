/*
 * Sell reply wrapping updated game stats in the game field.
 */
using UnityEngine;

public class FruitGainSellS2C
{
    public UserInfoConfS2C game;
}
