/*
 * Request to claim the level task reward for a stage.
 */
using UnityEngine;

public class LevelTaskRewardC2S : NetMessageC2S
{
    public int stage;
}
