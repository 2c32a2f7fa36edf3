/*
 * Request for a further page of rank entries.
 */
using UnityEngine;

public class RankAdvanceAddInfoC2S : NetMessageC2S
{
    public int page; //页数
}
