using UnityEngine;

public class TurntableInfoS2C
{
    public class SpinItems
    {
        public int id;	//物品id
        public string name;	//名称
        public int count;	//数量
        public string image;	//图标
        public int item_id;	//物品id
        public string item_type;	//物品类型
    }

    public class PhysicalGoodItem
    {
        public int id;	//物品id
        public string name;	//名称
        public string image;	//图标
        /// <summary>
        /// Check for -1 before comparing my_fragment with this total.
        /// </summary>
        public int total_fragment;	//组成所需碎片总数 -1则不需要碎片合成
        public int my_fragment;	//我拥有的碎片数量
        public int item_id; //实物物品Id
    }

    public class PacketItem
    {
        public int gold;	//获得金币数量
        public int water;	//获得水滴数量
        public int sun;	//获得阳光数量
    }

    public SpinItems[] spin_items;	//转盘物品列表
    public string[] time_cycles; //可供抽取次数的时间周期(当天时间)
    public long[] day_cycles; //可供抽取次数的时间周期
    public int total_times;	//总抽取次数
    public int used_times;	//已使用次数
    public bool is_ad;//展示红点
    public string pos;
    public bool is_reset_cycle; //是否要刷新次数周期时间
    public PhysicalGoodItem[] physical_goods; //实物类
    /// <summary>
    /// Gold, water and sun amounts granted together in one packet.
    /// </summary>
    public PacketItem packet;
    public int luck; //验证是否真人用户的计数器 (获得金币计数器名称 extLuck)
}
