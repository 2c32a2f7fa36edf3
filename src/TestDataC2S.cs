/*
 * Test request carrying a single free-form string.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;


public class TestDataC2S : NetMessageC2S
{
    public string bbs_c2s;
}
