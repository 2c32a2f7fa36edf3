/*
 * Reply with the claimed reward and refreshed level task info.
 */
using UnityEngine;

public class LevelTaskRewardS2C
{
    public int reward;
    public LevelTaskInfoS2C stage_task_info;
}
