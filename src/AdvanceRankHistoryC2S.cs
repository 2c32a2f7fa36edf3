/*
 * Request for one page of rank reward history; only the page number is sent.
 */
using UnityEngine;

public class AdvanceRankHistoryC2S : NetMessageC2S
{
    public int page; //页数
}
