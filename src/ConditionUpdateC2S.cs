/*
 * Request carrying a condition type and a scene, both as plain strings.
 */
using UnityEngine;

public class ConditionUpdateC2S : NetMessageC2S
{
    public string type;
    public string pos;
}
