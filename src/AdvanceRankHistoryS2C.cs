using System.Collections.Generic;
using UnityEngine;

public class AdvanceRankHistoryS2C
{
    public List<Item> items; //领取记录
    public int page; //当前页

    public class Item
    {
        public string date; //领取时间
        /// <summary>
        /// Rank is kept as text, so it need not parse as a number.
        /// </summary>
        public string rank; //排名
        public int stage;//关卡
        public int praise;//点赞数
        public int reward;//金币奖励
    }
}
