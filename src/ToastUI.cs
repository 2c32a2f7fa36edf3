/*
 * A short-lived message toast. Init hides the title or content line when its string is empty, then
 * schedules DoClose after time seconds. DoClose fades the toast's CanvasGroup from 1 to 0 over 0.4
 * s and then asks GameCtrl to close it. A message or title matched by Constant.HasShieldStr closes
 * the toast at once without showing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastUI : MonoBehaviour
{
    public Text textTitle;
    public Text textContent;
    public GameObject toast;

    public void Init(string msg, string title = "", float time = 3)
    {
        if (Constant.HasShieldStr(msg) || Constant.HasShieldStr(title))
        {
            GameCtrl.Instance.CloseToastUI(this.gameObject);
            return;
        }
        SetText(ref textTitle, title);
        SetText(ref textContent, msg);

        // Cancels any earlier pending close, so calling Init again on a live toast restarts its
        // timer.
        CancelInvoke("DoClose");
        Invoke("DoClose", time);
    }

    void SetText(ref Text textCtrl, string textStr)
    {
        if (textStr != "")
        {
            textCtrl.text = textStr;
            textCtrl.gameObject.SetActive(true);
        }
        else
        {
            textCtrl.gameObject.SetActive(false);
        }
    }

    void DoClose()
    {
        LeanTween.value(toast, (float val) =>
        {
            toast.GetComponent<CanvasGroup>().alpha = val;
        }, 1f, 0, .4f).setEaseOutQuart().setOnComplete(() =>
        {
            GameCtrl.Instance.CloseToastUI(toast);
        });

    }
}
