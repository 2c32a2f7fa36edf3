/*
 * Request for cutting grass, sending only the scene string.
 */
using UnityEngine;

public class CutGrassC2S : NetMessageC2S
{
    public string pos; //场景
}
