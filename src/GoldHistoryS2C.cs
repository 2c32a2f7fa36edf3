using UnityEngine;

public class GoldHistoryS2C
{
    /// <summary>
    /// Declared long, so values beyond the int range still parse.
    /// </summary>
    public long time; //任务完成时间
    public string name; //任务名字
    public long count; //任务获得金币
}
