/*
 * Request for one page of sell notices.
 */
using UnityEngine;

public class SellNoticeC2S : NetMessageC2S
{
    public int page;
}
