/*
 * Re-runs UpTaskBtn.CheckShowUpTaskBtn each time this object is re-enabled. Init does the first
 * check, so the first OnEnable skips it.
 */
using UnityEngine;

public class CheckShowUpTask : MonoBehaviour
{
    private UpTaskBtn upTaskBtn;

    private int onEnableCount = 0;
    public void Init(UpTaskBtn _upTaskBtn)
    {
        upTaskBtn = _upTaskBtn;
        upTaskBtn.CheckShowUpTaskBtn();
    }

    void OnEnable()
    {
        if (onEnableCount > 0)
        {
            upTaskBtn.CheckShowUpTaskBtn();
        }
        onEnableCount++;
    }
}
