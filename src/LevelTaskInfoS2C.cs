using UnityEngine;

public class LevelTaskInfoS2C
{
    public class Item
    {
        public int myCount; //我自己的金币
        public int stage; //任务完成的关卡数
        public int reward; //关卡奖励
        /// <summary>
        /// Only 1 is described, meaning done.
        /// </summary>
        public int status; //是否完成任务 1-完成
    }
    public string tips; //文字说明
    public int stage; //关卡--暂时未用
    public Item[] items; //任务列表
}
