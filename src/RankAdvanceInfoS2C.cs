/*
 * Rank reply with a list of entries, section entries and the player's own entry, all using the
 * nested Item shape.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankAdvanceInfoS2C
{
    public List<Item> ranks; //好友排行信息
    public Item[] sections; //段位
    public Item my_rank; //我的排名信息

    public class Item
    {
        public int uid;
        /// <summary>
        /// Held as a string, so it can carry a text label as well as a number.
        /// </summary>
        public string rank; //排名,我的排名如果没有排行 就传 “未上榜”
        public string avatar; //头像
        public int stage; //关卡
        public int reward; //收益(非好友排行也必须传值，前端需要做类型判断)
        public int praise; //赞数
        public bool is_praise; //true(赞过) false(没赞过)
        public int score; //段位分数

        /// <summary>
        /// Field-by-field copy; all fields are ints, bools or immutable strings, so the copy shares
        /// no mutable state with the source.
        /// </summary>
        public Item Copy()
        {
            return new Item
            {
                uid = this.uid,
                rank = this.rank,
                avatar = this.avatar,
                stage = this.stage,
                reward = this.reward,
                praise = this.praise,
                is_praise = this.is_praise,
                score = this.score
            };
        }
    }
}
