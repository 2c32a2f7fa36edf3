/*
 * Request with mode and scene as raw strings, with no enum wrapper.
 */
using UnityEngine;

public class FruitGainInfoC2S : NetMessageC2S
{
    public string mode;
    public string pos;
}
