/*
 * Shows the reward panel for one collected apple and claims that reward from the server. Init must
 * run before the reward button is clicked, because DoReward reads the stored params. On success,
 * the caller's close handler first receives the returned user info. Then the panel closes, the
 * main UI refreshes and an interstitial check runs. An error only shows a toast.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AppleCollectUI : MonoBehaviour
{
    public Image bgImage;
    public Image appleIcon;
    public Button rewardBtn;
    public Sprite[] appleIconSA;
    public Sprite[] bgSA;

    private UIParams _uiParams;

    void Start()
    {
        rewardBtn.onClick.AddListener(OnClickRewardBtn);
    }

    public void Init(UIParams m_param)
    {
        _uiParams = m_param;
        // The apple type's integer value indexes both sprite arrays. So appleIconSA and bgSA each
        // need an entry at every type value this panel is opened with.
        appleIcon.sprite = appleIconSA[(int)_uiParams.mode];
        appleIcon.SetNativeSize();
        bgImage.sprite = bgSA[(int)_uiParams.mode];

    }

    void OnDisable()
    {
        // Stops LeanTween animations on this object so none keep running while the panel is
        // hidden.
        LeanTween.cancel(gameObject);
    }

    public void OnClickRewardBtn()
    {
        DoReward();
        
    }


    public void DoReward()
    {
        BaseSingleton<NetUtils>.Instance.PostRequest<FruitGainC2S, FruitGainS2C>(Constant.FRUIT_GAIN, new FruitGainC2S
        {
            Mode = _uiParams.mode,
            index = _uiParams.index
        }, (res) =>
        {
            _uiParams._closeHandler(res.data);
            CloseUI();
            GameMain.Instance.RefreshAllUI(res.data);
            GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.apple_collect_reward, null);
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI(error, "", 3f);

        });
    }

    public void OnClickCloseBtn()
    {
        CloseUI();

    }

    private void CloseUI()
    {
        GameCtrl.Instance.CloseAppleCollectUI();
    }


    public class UIParams
    {
        public int index;
        public Apple.AppleType mode;
        public Action<UserInfoConfS2C> _closeHandler;
    }
}
