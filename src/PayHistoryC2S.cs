/*
 * Request for one page of payment history.
 */
using UnityEngine;

public class PayHistoryC2S : NetMessageC2S
{
    public int page; //页数
}
