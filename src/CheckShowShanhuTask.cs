/*
 * Ties a ShanhuBtn's visibility check and the NativeUtils Shanhu ad calls to this object's enable
 * and disable events.
 */
using UnityEngine;

public class CheckShowShanhuTask : MonoBehaviour
{
    private ShanhuBtn shanhuBtn;

    private int onEnableCount = 0;
    public void Init(ShanhuBtn _shanhuBtn)
    {
        shanhuBtn = _shanhuBtn;
        shanhuBtn.CheckShowShanhuBtn();
    }

    void OnEnable()
    {
        NativeUtils.ShowShanhuAd();
        // The first enable is skipped, because Init performs that check.
        if (onEnableCount > 0)
        {
            shanhuBtn.CheckShowShanhuBtn();
        }
        onEnableCount++;
    }

    void OnDisable()
    {
        NativeUtils.HideShanhuAd();
    }
}
