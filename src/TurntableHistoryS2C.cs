using UnityEngine;

public class TurntableHistoryS2C
{
    /// <summary>
    /// Declared long, so large time values still parse.
    /// </summary>
    public long create_time;	//获得时间
    public string name;	//物品名字
    public int count;	//物品数量
}
