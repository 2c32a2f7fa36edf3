using UnityEngine;

public class CollectS2C
{
    public int sun; //阳光随机奖励
    public int rate; //自定义广告展示概率
    /// <summary>
    /// Holds the updated harvest fruit list. game_info carries the refreshed totals.
    /// </summary>
    public UserInfoConfS2C.TreeFruitItem[] tree_fruit; //收获果信息
    public UserInfoConfS2C game_info; //游戏统计信息
}
