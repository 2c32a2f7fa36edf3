/*
 * Reply with the props id and its price as a string.
 */
using UnityEngine;
using Newtonsoft.Json.Converters;

public class PayStartS2C
{
    public int props_id;
    public string price;
}
