/*
 * A popup that offers to collect sunlight, either by watching a rewarded ad or, after a delay, for
 * free. Init fills in the title, icon and count from the CollectType and hides the rate widgets
 * and the free and close buttons. It also stores a handler that OnEnable runs to show the free and
 * close buttons after SHOW_CLOSE_TIME seconds. Both ways of claiming end in DoReceive, which posts
 * a CollectC2S to the endpoint chosen by CollectType. On success it chains a result popup, the
 * sunshine and tree-shake effects and a nutrition popup, and only then reports success through
 * _closeHandler. OnDisable cancels the timers and removes every button listener, so Init must run
 * again before the popup is shown again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SunCollectUI : MonoBehaviour
{
    public enum AdRewardType
    {
        random_rate, //随机倍率
        ad,         //只是加上广告领取按钮
        rate,       //n倍领取
        direct,     //直接领取
    }
    public enum CollectType
    {
        MultiSunlight,
        SingleSunlight,
    }


    public Image imgTitle;

    public GameObject objCollectInfo;
    public Image imgCollectIcon;
    public Text textCollectNum;
    public Text textTimes;
    public Button btnRewardAd;

    public Image singleRate;
    public GameObject multiRate;//文本、展示倍率
    public Text randomRate;//文本、展示倍率
    public Image imgRate;//单个领取倍率

    public Button btnRewardFree;
    public Button btnClose;

    public Sprite[] spRates;
    public Sprite spTextMultiSunlight;
    public Sprite spTextSingleSunlight;
    public Sprite spIconSunlight;


    UIParams _uiParams;
    /// <summary>
    /// Seconds to wait before the free and close buttons appear once the popup is enabled after
    /// Init.
    /// </summary>
    public float SHOW_CLOSE_TIME = 3;
    /// <summary>
    /// Set by Init and run by OnEnable; OnDisable clears it, so the delayed buttons are scheduled
    /// only if Init has run since the popup was last hidden.
    /// </summary>
    System.Action _enableHandler;



    /// <summary>
    /// The outcome passed first to _closeHandler; this class sends only close and success.
    /// </summary>
    public enum DoReceiveType
    {
        def,
        success,
        fail,
        close,
    }
    public class UIParams
    {
        public AdRewardType adRewardType;
        public CollectType collectType;
        public long collectNum;
        public int maxTimes;
        public int crtTimes; // 当前领取次数
        public int adRate;

        public string pos;
        public string uiType;

        /// <summary>
        /// Called with close and three nulls when the close button is used, or with success plus
        /// the game info, the request and the response once the whole reward sequence ends; it is
        /// called without a null check.
        /// </summary>
        public Action<DoReceiveType, UserInfoConfS2C, CollectC2S, CollectS2C> _closeHandler;

        /// <summary>
        /// Sent as the index field of the collect request.
        /// </summary>
        public int sunIndex;
        public string btn_tips;

    }

    public void Init(UIParams param)
    {
        Debug.Log("----------------------------- collectUI--Init");
        if (param == null)
        {
            new Exception("params error.");
        }
        _uiParams = param;
        imgTitle.sprite = GetSpriteTitle(_uiParams.collectType);
        imgTitle.SetNativeSize();
        imgCollectIcon.sprite = GetSpriteRewardIcon(_uiParams.collectType);
        imgCollectIcon.SetNativeSize();
        textCollectNum.text = "x " + _uiParams.collectNum;
        // Rebuilds the layout at once, so the content size fitter fits the collect-info row to the
        // new icon and count text in this same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(objCollectInfo.GetComponent<RectTransform>());
        objCollectInfo.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();

        SetBtnsRandomRateReceive();

    }

    /// <summary>
    /// Hides every rate widget, the free and close buttons and the times text, so only the ad
    /// button can be pressed at first.
    /// </summary>
    private void SetBtnsRandomRateReceive()
    {
        multiRate.gameObject.SetActive(false);
        imgRate.gameObject.SetActive(false);
        singleRate.gameObject.SetActive(false);
        randomRate.gameObject.SetActive(false);
        randomRate.text = _uiParams.btn_tips;

        btnRewardFree.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
        _enableHandler = () =>
        {
            this.Invoke("ShowReceiveFreeBtn", SHOW_CLOSE_TIME);
            //广告关闭后, 马上显示领取容易产生误触
            this.Invoke("ShowCloseBtn", SHOW_CLOSE_TIME);
        };
        textTimes.gameObject.SetActive(false);
        // Paired with the RemoveAllListeners calls in OnDisable, so handlers do not pile up across
        // showings as long as each Init is followed by a disable.
        btnRewardAd.onClick.AddListener(OnClickedAdMultiReward);
        btnRewardFree.onClick.AddListener(OnClickedFreeReward);
    }
    private void ShowCloseBtn()
    {
        btnClose.gameObject.SetActive(true);
    }

    private void ShowReceiveFreeBtn()
    {
        btnRewardFree.gameObject.SetActive(true);
    }

    private void EnableRewardAdBtn()
    {
        btnRewardAd.interactable = true;
    }


    void OnEnable()
    {
        if (_enableHandler != null)
        {
            _enableHandler();
        }
        // The close listener is added on every enable and removed on disable, while the ad and
        // free buttons are wired in Init.
        btnClose.onClick.AddListener(OnClickedClose);
    }

    void OnDisable()
    {
        // Cancels pending ShowReceiveFreeBtn and ShowCloseBtn calls, so they cannot fire on a
        // hidden popup.
        base.CancelInvoke();
        _enableHandler = null;

        btnClose.onClick.RemoveAllListeners();
        btnRewardAd.onClick.RemoveAllListeners();
        btnRewardFree.onClick.RemoveAllListeners();
    }
    private Sprite GetSpriteRewardIcon(CollectType receiveType)
    {
        switch (receiveType)
        {
            case CollectType.MultiSunlight:
                return spIconSunlight;
            case CollectType.SingleSunlight:
                return spIconSunlight;
            default:
                throw new Exception("Unsupported receive type.");
        }
    }
    private Sprite GetSpriteTitle(CollectType receiveType)
    {
        switch (receiveType)
        {
            case CollectType.MultiSunlight:
                return spTextMultiSunlight;
            case CollectType.SingleSunlight:
                return spTextSingleSunlight;
            default:
                throw new Exception("Unsupported receive type.");
        }
    }
    /// <summary>
    /// Multi-sunlight uses the COLLECT_SUN position and endpoint and single-sunlight uses GAIN_SUN;
    /// DoReceive takes both values from these two lookups.
    /// </summary>
    private string GetPosCollect(CollectType receiveType)
    {

        switch (receiveType)
        {
            case CollectType.MultiSunlight:
                return Constant.COLLECT_SUN_POS;
            case CollectType.SingleSunlight:
                return Constant.GAIN_SUN_POS;
            default:
                throw new Exception("Unsupported receive type.");
        }
    }
    private string GetURLCollect(CollectType receiveType)
    {
        switch (receiveType)
        {
            case CollectType.MultiSunlight:
                return Constant.COLLECT_SUN;
            case CollectType.SingleSunlight:
                return Constant.GAIN_SUN;
            default:
                throw new Exception("Unsupported receive type.");
        }
    }
    /// <summary>
    /// A rate of 0 is mapped to 1; otherwise adRate indexes spRates counting from one, so a rate of
    /// 2 uses spRates[1].
    /// </summary>
    private Sprite GetSpriteRate(int adRate)
    {
        if (adRate < 1 || adRate > spRates.Length)
        {
            if (adRate == 0)
            {
                adRate = 1;
            }
        }
        return spRates[adRate - 1];
    }

    void OnClickedClose()
    {
        // Reports close, with no data, before the popup is closed.
        _uiParams._closeHandler(DoReceiveType.close, null, null, null);
        GameCtrl.Instance.CloseSunCollectUI();
    }
    /// <summary>
    /// A finished ad calls DoReceive as a multiplied claim and passes on the ad callback data; an
    /// ad error only shows a toast and leaves the popup open.
    /// </summary>
    void OnClickedAdMultiReward()
    {
        Debug.Log("看广告翻倍领取");

        NativeUtils.ShowRewardAd(new RewardAdData()
        {
            pos = _uiParams.pos,
            ui_type = _uiParams.uiType
        }, cbData =>
        {
            DoReceive(true, cbData);
        }, err =>
        {
            GameCtrl.Instance.OpenToastUI(err, "", 3f);
        });
    }
    void OnClickedAdSingleReward()
    {
        Debug.Log("看广告单倍领取");
        NativeUtils.ShowRewardAd(new RewardAdData()
        {
            pos = _uiParams.pos,
            ui_type = _uiParams.uiType
        }, cbData =>
        {
            DoReceive(false);
        }, err =>
        {
            GameCtrl.Instance.OpenToastUI(err, "", 3f);
        });



    }

    /// <summary>
    /// The free claim uses the ordinary ad type and attaches no ad data.
    /// </summary>
    void OnClickedFreeReward()
    {
        Debug.Log("直接领取");
        DoReceive(false);
    }
    /// <summary>
    /// isRateReceive chooses the video or ordinary ad type. When ad callback data is given,
    /// SentManager.AddEcpmsData returns the request with that data added before it is posted.
    /// </summary>
    void DoReceive(bool isRateReceive, RewardAdCbData rewardAdData = null)
    {
        Debug.Log("DoReceive:" + (isRateReceive ? "翻倍领取" : "直接领取"));
        //POST补发阳光
        var data = new CollectC2S()
        {
            pos = GetPosCollect(_uiParams.collectType),
            Ad_type = isRateReceive ? Constant.AdType.video : Constant.AdType.ordinary,
            index = _uiParams.sunIndex
        };
        if (rewardAdData != null)
        {
            data = SentManager.AddEcpmsData(data, rewardAdData);
        }
        NetUtils.Instance.PostRequest<CollectC2S, CollectS2C>(GetURLCollect(_uiParams.collectType), data, (NetMessageS2C<CollectS2C> res) =>
        {
            // The sun heap is updated as soon as the response arrives, while the apples and the
            // rest of the UI wait until the tree shake ends.
            GameMain.Instance.SetSunHeap(res.data.game_info.sun_fall);
            Debug.Log("DoReceive 领取成功 res " + res);
            // The result popup shows the server's sun amount and rate; its onComplete, which runs
            // when that popup closes itself, starts the chain of effects.
            GameCtrl.Instance.OpenSunCollectCompleteUI(new SunCollectCompleteUI.UIParams()
            {
                rewardType = Constant.RewardKey.sun,
                rewardNum = res.data.sun,
                rate = res.data.rate,
                onComplete = () =>
                {
                    GameObject obj = GameMain.Instance.appleTimeBarGroup;
                    // The effects mask opened here is closed only at the end of the nutrition
                    // popup's callback, so it covers the whole sequence of animations.
                    EffectsManager.GetInstance().OpenEffectsMask();
                    EffectsManager.FadeOut(obj, 0.3f, () =>
                    {
                        EffectsManager.GetInstance().PlayFullSunshineEffect(() =>
                        {
                            EffectsManager.GetInstance().TreeShake(() =>
                            {
                                //改变苹果数量
                                GameMain.Instance.RefreshApples(res.data.game_info);
                                GameMain.Instance.RefreshAllUI(res.data.game_info);
                                EffectsManager.FadeIn(obj, 0.3f);
                                //飞营养任务
                                var nutritionProgressItems = NutritionCompleteUI.GetNutritionProgressData(res.data.tree_fruit);
                                GameCtrl.Instance.OpenNutritionCompleteUI(new NutritionCompleteUI.UIParams
                                {
                                    nutritionProgressItems = nutritionProgressItems,
                                    onComplete = () =>
                                    {
                                        // Success is reported only after the nutrition popup
                                        // completes, with the same request object that was posted.
                                        _uiParams._closeHandler(DoReceiveType.success, res.data.game_info, data, res.data);

                                        //检查结束后展示插屏
                                        GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.sun_collect_reward);

                                        //检查结束后弹出提现
                                        NativeUtils.ShowPopEcpmTask();
                                        EffectsManager.GetInstance().CloseEffectsMask();
                                    }

                                });
                            });
                        });

                    });

                }

            });
            // Closes this popup as soon as the claim succeeds; the result popup's delayed
            // onComplete runs after this.
            GameCtrl.Instance.CloseSunCollectUI();


        }, err =>
        {
            // On failure the popup stays open and _closeHandler is not called; only the UI is
            // refreshed.
            Debug.Log("DoReceive 领取失败：" + err);//交互返回的错误
            GameMain.Instance.RefreshAllUI();
        });
    }
}
