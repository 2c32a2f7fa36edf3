/*
 * Shows the result dialog after a nutrition action. Init builds one rich-text line per fruit type
 * with its progress gain as a percentage, then starts a countdown that closes the dialog
 * automatically. GetNutritionProgressData turns server tree-fruit items into those per-type gains.
 * Closing, from either the OK button or the end of the countdown, asks GameCtrl to close the
 * dialog and then runs the caller's optional onComplete. The OK listener and any running tween are
 * tied to OnEnable and OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NutritionCompleteUI : MonoBehaviour
{
    public Text infoText;
    public Text timeText;
    public Button okBtn;

    private UIParams _params;

    public class UIParams
    {
        public Action onComplete;
        public NutritionProgressItem[] nutritionProgressItems;

        public class NutritionProgressItem
        {
            public Apple.AppleType appleType;
            public float upProgress;
        }
    }

    public void Init(UIParams m_params)
    {
        _params = m_params;
        string infoStr = "";
        for (int i = 0; i < _params.nutritionProgressItems.Length; i++)
        {
            // Every line after the first is prefixed with a newline, so no trailing break is
            // added. An upProgress of 0.125 becomes 12.5 before it is formatted.
            string s1 = i == 0 ? "" : "\n";
            infoStr +=
                $"{s1}全部{Constant.GetAppleName(_params.nutritionProgressItems[i].appleType)}提升了<size=50><color=#ff4343>{Constant.GetNutritionProgressStr((decimal) (_params.nutritionProgressItems[i].upProgress * 100))}%</color></size>";
        }

        infoText.text = infoStr;

        RunTimer();
    }

    private void OnEnable()
    {
        // Adding the listener here and removing all listeners in OnDisable keeps a reused dialog
        // from stacking duplicate OK handlers.
        okBtn.onClick.AddListener(OnClickOkBtn);
    }

    private void OnDisable()
    {
        okBtn.onClick.RemoveAllListeners();
        LeanTween.cancel(gameObject);
    }

    public static UIParams.NutritionProgressItem[] GetNutritionProgressData(UserInfoConfS2C.TreeFruitItem treeFruit)
    {
        return GetNutritionProgressData(new UserInfoConfS2C.TreeFruitItem[] {treeFruit});
    }

    /// <summary>
    /// Each fruit's gain is the largest value in its progress array, starting from 0. Fruits whose
    /// largest value is not above 0, including those with an empty array, are left out, so an empty
    /// or all-zero input yields an empty array.
    /// </summary>
    public static UIParams.NutritionProgressItem[] GetNutritionProgressData(UserInfoConfS2C.TreeFruitItem[] treeFruitA)
    {
        List<UIParams.NutritionProgressItem> list = new List<UIParams.NutritionProgressItem>();
        for (int i = 0; i < treeFruitA.Length; i++)
        {
            UIParams.NutritionProgressItem p = new UIParams.NutritionProgressItem()
            {
                appleType = treeFruitA[i].mode,
                upProgress = 0
            };
            for (int j = 0; j < treeFruitA[i].progress.Length; j++)
            {
                if (treeFruitA[i].progress[j] > p.upProgress)
                {
                    p.upProgress = treeFruitA[i].progress[j];
                }
            }

            if (p.upProgress > 0)
            {
                list.Add(p);
            }
        }

        return list.ToArray();
    }

    private void RunTimer()
    {
        // Shows 5 at once and waits 1 second. The tween then starts at 6 and falls 1.2 per second
        // to 0 over 5 seconds, with the truncated text stepping down before CloseUI runs.
        float timer = 5;
        SetTimeText(timer);
        // Cancelling first drops any countdown left on this GameObject by an earlier Init.
        LeanTween.cancel(gameObject);
        LeanTween.delayedCall(this.gameObject, 1, () =>
        {
            LeanTween.value(gameObject, f =>
            {
                SetTimeText(f);
            }, timer + 1, 0, timer).setOnComplete(() =>
            {
                CloseUI();
            });
        });
    }

    private void SetTimeText(float f)
    {
        this.timeText.text = ((int) f).ToString() + "秒后自动关闭";
    }

    private void OnClickOkBtn()
    {
        CloseUI();
    }

    private void CloseUI()
    {
        GameCtrl.Instance.CloseNutritionCompleteUI();
        // If closing disables this GameObject, OnDisable has already cancelled the countdown, so
        // the timer does not call CloseUI again.
        _params.onComplete?.Invoke();
    }
}
