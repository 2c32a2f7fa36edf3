/*
 * Native task callback payload; task_type and pos both stay null until deserialization fills them.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeTaskCbData
{
    public NativeTaskCbData()
    {
        task_type = null;
        pos = null;
    }
    public string task_type;
    public string pos;
}
