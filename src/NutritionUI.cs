/*
 * Shows the boost panel for one apple type. RefreshData fetches boost values from the server and
 * passes them to Init, which fills the texts, icons and the before/after maturity preview. Both
 * boost buttons end in PostUpRipe; the ad button gets there only after a rewarded ad succeeds. On
 * success the panel plays an effect and closes, then opens the completion screen; closing that
 * screen refreshes the game UI and checks the follow-up ads and toasts. _params holds the latest
 * data and mode and every handler reads it, so Init must run before any button or focus event.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class NutritionUI : MonoBehaviour
{
    public Image titleImage;
    public Image appleIcon;
    public Text totalPercentText;
    public Text infoTitleText;
    public Text upInfoText;
    public Text timesText;
    public Text progressText;
    public Text beforeProgressText;
    public Text afterProgressText;
    public Text normalUpBtnText;
    public Sprite[] titleSA;
    public Sprite[] appleIconSA;
    public Sprite btnWhiteBGS;
    public Sprite btnGreyBGS;
    public Button aDUpBtn;
    public Button normalUpBtn;
    public Button closeBtn;

    UIParams _params;

    void Start()
    {
        aDUpBtn.onClick.AddListener(OnClickADUpBtn);
        normalUpBtn.onClick.AddListener(OnClickNormalUpBtn);
        closeBtn.onClick.AddListener(OnClickCloseBtn);
    }

    private void OnApplicationFocus(bool focus)
    {
        // Regaining focus refetches with the mode stored in _params, which therefore must already
        // be set.
        if (focus)
        {
            //刷新数据
            RefreshData(_params.UI_MODE);
        }
    }
    /// <summary>
    /// Fetches boost info for aType and rebuilds the panel through Init; onComplete runs only on
    /// success, and an error is shown as a toast.
    /// </summary>
    public void RefreshData(Apple.AppleType aType, Action onComplete = null)
    {
        //获取数据
        NutritionInfoC2S c2S = new NutritionInfoC2S();
        c2S.Mode = aType;
        BaseSingleton<NetUtils>.Instance.PostRequest<NutritionInfoC2S, NutritionInfoS2C>(Constant.GROWTH_FLUID_INFO, c2S, (jo) =>
        {
            UIParams pa = jo.data.ToNutritionUIParams();
            // The mode is set from the request argument because Init and every later handler
            // switch on it.
            pa.UI_MODE = aType;
            Init(pa);
            onComplete?.Invoke();
        }, (String error) =>
        {
            GameCtrl.Instance.OpenToastUI(error, "", 3f);
        }, "http://test.api.game.example/");
    }

    public void Init(UIParams m_params)
    {
        Debug.Log("----------------------------Init m_params " + m_params.ToString());
        _params = m_params;
        // Values are multiplied by 100 for display, so an ad_max_progress of 0.3 shows as 30%.
        upInfoText.text = "最高可提升<color=#FF4343><size=44>" + (_params.ad_max_progress * 100).ToString() + "%</size></color>";
        normalUpBtnText.text = "普通提升" + (_params.progress * 100).ToString() + "%";
        progressText.text = (_params.progress * 100).ToString() + "%";

        // 提升前为该类苹果的平均成熟进度
        var num = (float)Math.Round(GameMain.Instance.GetGameData().tree_fruit.First(x => x.mode == _params.UI_MODE).progress.Average() * 100, 1);
        beforeProgressText.text = num.ToString() + "%";
        // The preview adds the normal boost to that average: 27.5 plus a progress of 0.05 shows
        // 32.5%.
        afterProgressText.text = (num + _params.progress * 100).ToString() + "%";

        timesText.text = "今日提升剩余" + _params.count.ToString() + "次";

        infoTitleText.text = "提升所有" + Constant.GetAppleName(_params.UI_MODE) + "成熟进度";

        // Sprite arrays are indexed by the enum's integer value, so their order must match
        // Apple.AppleType.
        appleIcon.sprite = appleIconSA[(int)_params.UI_MODE];
        appleIcon.SetNativeSize();

        // Only golden and red set the title sprite; any other mode keeps the previous one.
        switch (_params.UI_MODE)
        {
            case Apple.AppleType.golden:
                InitGoldenUI();
                break;
            case Apple.AppleType.red:
                InitRedUI();
                break;
        }
       
    }

    void InitRedUI()
    {
        titleImage.sprite = titleSA[(int)_params.UI_MODE];
        titleImage.SetNativeSize();
    }
    void InitGoldenUI()
    {
        titleImage.sprite = titleSA[(int)_params.UI_MODE];
        titleImage.SetNativeSize();
    }


    /// <summary>
    /// 倒计时按钮
    /// </summary>
    /// <param name="btn">点击按钮</param>
    /// <param name="btnText">倒计时文字</param>
    /// <param name="countDowntime">倒计时总数</param>
    /// <param name="interval">间隔</param>
    /// <returns>false = 不显示倒计时按钮, true = 显示倒计时按钮</returns>
    bool CheckCountDownTimer(Button btn, Text btnText, float countDowntime, float interval)
    {
        // Starts a per-tick countdown on the text's GameObject. At zero it cancels that tween and
        // refetches, which rebuilds the panel through Init. A time of zero or less starts nothing.
        if (countDowntime > 0)
        {
            Constant.CountDownTimer(btnText.gameObject, countDowntime, (s) =>
            {
                btnText.text = Constant.AccCDFormatTime(s) + "后可使用";
                if (s == 0)
                {
                    LeanTween.cancel(btnText.gameObject);
                    RefreshData(_params.UI_MODE);
                }
            });
            return true;
        }
        return false;
    }
    void ShowBtnGrey(Button btn)
    {
        // Greying disables the click-interval component and interactable and swaps in the grey
        // background; ShowBtnWhite reverses all three.
        btn.GetComponent<ButtonClickInterval>().enabled = false;
        btn.interactable = false;

        btn.GetComponent<Image>().sprite = btnGreyBGS;
        btn.GetComponent<Image>().SetNativeSize();
    }
    void ShowBtnWhite(Button btn)
    {
        btn.GetComponent<ButtonClickInterval>().enabled = true;
        btn.interactable = true;

        btn.GetComponent<Image>().sprite = btnWhiteBGS;
        btn.GetComponent<Image>().SetNativeSize();
    }
    void OnClickADUpBtn()
    {
       
        // The ad position combines a fixed prefix with the enum name, matching the pos sent in
        // PostUpRipe.
        NativeUtils.ShowRewardAd(new RewardAdData()
        {
            pos = "growth_fluid_" +_params.UI_MODE.ToString(),
            ui_type = "ad"
        }, (cbData) =>
        {
            PostUpRipe(cbData);
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI("视频观看失败，请重试。");
        });
    }

    void OnClickNormalUpBtn()
    {
        PostUpRipe();
    }


    void PostUpRipe(RewardAdCbData adData = null)
    {
        // With no ad data this is the normal boost; with ad data it is sent as an ad boost
        // carrying the ad's ecpm fields.
        NutritionC2S requestJo = new NutritionC2S
        {
            Mode = _params.UI_MODE,
            pos = "growth_fluid_" +_params.UI_MODE.ToString(),
            Ad_type = adData == null ? Constant.AdType.normal : Constant.AdType.advd
        };

        if (adData != null)
        {
                requestJo = SentManager.AddEcpmsData(requestJo, adData);
        }

        BaseSingleton<NetUtils>.Instance.PostRequest<NutritionC2S, NutritionS2C>(Constant.GROWTH_FLUID, requestJo, (jo) =>
        {
            // Code 0 is the only success path. Any other code refreshes the game UI and shows the
            // message if there is one.
            if (jo.code == 0)
            {
                // The completion screen opens only after the boost effect ends. Its close applies
                // the returned game_info before the insert-ad and toast checks.
                UpRipeSuccess(()=> {
                  var  items = NutritionCompleteUI.GetNutritionProgressData(jo.data.tree_fruit);
                    GameCtrl.Instance.OpenNutritionCompleteUI(
                                new NutritionCompleteUI.UIParams()
                                {
                                    nutritionProgressItems = items,
                                    onComplete = () =>
                                    {
                                        GameMain.Instance.RefreshAllUI(jo.data.game_info);
                                        CheckShowInsterAd();
                                        CheckShowOtherUserReward();

                                        NativeUtils.ShowPopEcpmTask();
                                    }
                                }
                           );
                });
            }
            else
            {
                GameMain.Instance.RefreshAllUI();
                if (!Constant.IsNullStr(jo.msg))
                {
                    Debug.Log("--------------------ACCELERATE_FRUIT--msg" + jo.msg);
                    GameCtrl.Instance.OpenToastUI(jo.msg);
                }
            }
        }, (String error) =>
        {
            GameCtrl.Instance.OpenToastUI(error);
            GameMain.Instance.RefreshAllUI();
        }, "http://test.api.game.example/");
    }

     public void CheckShowOtherUserReward()
    {
        // Golden and red emit the same one-shot event; other modes emit nothing.
        switch (_params.UI_MODE)
        {
            case Apple.AppleType.golden:
                EventBus.GetInstance().EmitOnce(EventDef.SHOW_OTHER_USER_REWARD_TOP_TOAST);
                break;
            case Apple.AppleType.red:
                EventBus.GetInstance().EmitOnce(EventDef.SHOW_OTHER_USER_REWARD_TOP_TOAST);
                break;
        }
    }
    private void CheckShowInsterAd()
    {
        // Each apple type maps to its own insert-ad position; other modes show none.
        switch (_params.UI_MODE)
        {
            case Apple.AppleType.golden:
                GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.golden_nutrition_use);
                break;
            case Apple.AppleType.red:
                GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.red_nutrition_use);
                break;
        }
    }
    void UpRipeSuccess(Action onComplete)
    {
        // The count drops locally, without a refetch.
        _params.count--;
        AudioCtrl.GetInstance().PlayWinAudio();

        EffectsManager.GetInstance().PlayNutritionEffect(_params.UI_MODE, () =>
        {
            onComplete?.Invoke();
        });
        // The panel closes right after the effect starts; onComplete still runs later, from the
        // effect's completion callback.
        GameCtrl.Instance.CloseNutritionUI();
    }

    void OnClickCloseBtn()
    {
        GameCtrl.Instance.CloseNutritionUI();
    }

    public class UIParams : NutritionInfoS2C
    {
        /// <summary>
        /// Defaults to red when the mode is not set.
        /// </summary>
        public Apple.AppleType UI_MODE = Apple.AppleType.red;
    }
}
