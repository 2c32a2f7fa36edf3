/*
 * Reply holding only the level's score value.
 */
using UnityEngine;

public class LevelScoreConfS2C
{
    public int score;
}
