/*
 * Request for a level's score config by scene and level id.
 */
using UnityEngine;

public class LevelScoreConfC2S : NetMessageC2S
{
    public string pos; //场景
    public int level_id;
}
