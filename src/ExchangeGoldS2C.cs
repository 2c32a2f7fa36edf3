/*
 * Exchange reply with the gold gained this time and refreshed exchange info.
 */
using UnityEngine;

public class ExchangeGoldS2C
{
    public int reward; //本次兑换获得的金迎
    public ExchangeGoldInfoS2C info; //兑换信息
}
