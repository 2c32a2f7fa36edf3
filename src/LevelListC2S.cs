/*
 * Level list request sending the first stage number to fetch from.
 */
using UnityEngine;

public class LevelListC2S : NetMessageC2S
{
    public int start_stage;
}
