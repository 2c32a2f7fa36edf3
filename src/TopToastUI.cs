/*
 * A toast shown at the top with an icon. Init makes it invisible, then loads the icon from url
 * through SentManager, or uses spDefaultAvatar when there is no url or the load returns nothing,
 * and only then shows the message. ShowMsg splits time into a fade-in with a 20-unit rise, a hold,
 * and a fade-out with a further 40-unit rise, then closes the toast through GameCtrl. The stored
 * onComplete runs from OnDestroy unless ClearOnComplete was called first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopToastUI : MonoBehaviour
{
    public Image icon;
    public Text textContent;
    public GameObject toast;
    public Sprite spDefaultAvatar;

    public System.Action onComplete;

    /// <summary>
    /// onComplete is stored before the shield check, so a blocked message still runs it if the
    /// object is later destroyed.
    /// </summary>
    public void Init(string msg, string url = "", float time = 3,System.Action _onComplete = null)
    {
        onComplete = _onComplete;
        if (Constant.HasShieldStr(msg))
        {
            GameCtrl.Instance.CloseToastUI(this.gameObject);
            return;
        }
        // Alpha 0 keeps the toast invisible while the icon loads; the FadeIn in ShowMsg makes it
        // visible again.
        this.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        if (!Constant.IsNullStr(url))
        {
            LoadIcon(url, () =>
            {
                ShowMsg(msg, time);
            });
        }
        else
        {
            icon.sprite = spDefaultAvatar;
            ShowMsg(msg, time);
        }
    }

    private void LoadIcon(string url, Action onComplete)
    {
        SentManager.GetInstance().LoadImageByURL(url, (s) =>
        {
            if (s != null && url != null)
            {
                icon.sprite = s;
                icon.gameObject.SetActive(true);
            }
            else
            {
                icon.sprite = spDefaultAvatar;
            }
            onComplete?.Invoke();
        });
    }

    /// <summary>
    /// With the default time of 3, the fade-in and first rise take 0.6 s, the hold 1.8 s, and the
    /// second rise and fade-out 0.6 s running together, 3 s in all.
    /// </summary>
    private void ShowMsg(string msg, float time)
    {

        SetText(ref textContent, msg);

        Constant.FadeIn(gameObject, time * .2f, () =>
        {
        });
        LeanTween.moveLocal(gameObject, transform.localPosition + Vector3.up * 20, time * .2f).setOnComplete(() =>
        {
            LeanTween.delayedCall(gameObject, time * .6f, () =>
            {
                LeanTween.moveLocal(gameObject, transform.localPosition + Vector3.up * 40, time * .2f).setOnComplete(() =>
                {
                });
                Constant.FadeOut(gameObject, time * .2f).setOnComplete(() =>
                {
                    DoClose();
                });
            });

        });
    }

    public void ClearOnComplete()
    {
        onComplete = null;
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
        GameCtrl.Instance.CloseToastUI(toast);
    }

    void OnDestroy()
    {
        onComplete?.Invoke();
    }
}
