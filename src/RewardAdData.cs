/*
 * Plain holder pairing a scene string with a UI type string.
 */
using UnityEngine;

public class RewardAdData
{
    public string pos;
    public string ui_type;
}
