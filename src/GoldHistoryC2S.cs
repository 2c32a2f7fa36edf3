/*
 * Request for one page of gold history, sending only the page.
 */
using UnityEngine;

public class GoldHistoryC2S : NetMessageC2S
{
    public int page; //页数
}
