/*
 * Base request type, plus a generic reply envelope with code, message and a typed data payload.
 */
using System.ComponentModel;
using UnityEngine;

public class NetMessageC2S
{

}

public class NetMessageS2C<T>
{
    [DefaultValue(-1)]
    public int code = -1;
    [DefaultValue("")]
    public string msg = "";
    public T data;
}
