/*
 * Request for one page of invite records.
 */
using UnityEngine;

public class InviteRecordC2S : NetMessageC2S
{
    public int page;
}
