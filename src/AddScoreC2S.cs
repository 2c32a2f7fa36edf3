/*
 * Client-to-server message carrying only the scene string for a score-add request.
 */
using UnityEngine;

public class AddScoreC2S : NetMessageC2S
{
    public string pos; //场景
}
