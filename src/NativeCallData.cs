/*
 * Outgoing message: action name, reply handler key and typed payload, serialized as JSON.
 */
using System;


/// <summary>
/// U3D发送到Android的数据格式
/// </summary>
public class NativeCallData<T>
{
    public String action_name;
    public String handler;
    public T params_data;
}
