/*
 * Reply with one updated tree fruit and the game stats.
 */
using UnityEngine;

public class NutritionS2C
{
    public UserInfoConfS2C.TreeFruitItem tree_fruit;
    public UserInfoConfS2C game_info;
}
