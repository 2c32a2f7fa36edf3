/*
 * Test reply holding pay config as a list of items with id, diamond, amount, rate and cash state.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestDataS2C
{
    public Pay pay; //充值配置
    public class PayItem
    {
        public int id;
        public int diamond; //充值金币
        public float amount; //充值金额(元)
        public int rate; //倍数
        public int cash_state; //是否是现金充值 1-是 5-否
    }
    public class Pay
    {
        public List<PayItem> list;
    }
}
