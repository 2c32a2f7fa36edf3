/*
 * Win request sending a level id and its stage number.
 */
using UnityEngine;

public class GameWinC2S : NetMessageC2S
{
    public int id;
    public int stage;
}
