/*
 * Shows a short result popup for a collected reward. Init chooses the title text from the reward
 * type and multiplier, the icon sprite for the reward and the "x N" count. Enabling the popup
 * schedules DoClose after 2.5 seconds, which closes it through GameCtrl and then runs the caller's
 * onComplete. Disabling it cancels that pending close and emits PLAY_INSTER_AD once on the
 * EventBus.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SunCollectCompleteUI : MonoBehaviour
{
    public class UIParams
    {
        public Constant.RewardKey rewardType;
        public int rewardNum;
        /// <summary>
        /// Defaults to 1; Init cuts it down to an int, so a rate of 2.7 is shown as 2.
        /// </summary>
        public float rate = 1;
        public UpTaskS2C upTaskS2C;
        public Action onComplete;
    }
    public Text textTitle;
    public Image imgReceiveIcon;
    public Text textReceiveNum;
    public Sprite spIconSunlight;
    public Sprite spIconGoldenApple;
    public Sprite spIconRedApple;
    public Sprite spIconCoin;

    UIParams _uIParams;

    public void Init(UIParams m_uIParams)
    {
        _uIParams = m_uIParams;
        int adRate = (int)m_uIParams.rate;
        // A rate that cuts down to 0, such as 0.5, is treated as 1 and gets the plain title.
        if (adRate == 0)
        {
            adRate = 1;
        }
        textTitle.text = this.GetTitleRateStr(adRate);
        imgReceiveIcon.sprite = GetSpriteRewardIcon(m_uIParams.rewardType);
        imgReceiveIcon.SetNativeSize();
        textReceiveNum.text = "x " + m_uIParams.rewardNum;
    }

    void OnEnable()
    {
        this.Invoke("DoClose", 2.5f);
    }

    void OnDisable()
    {
        // Stops the pending DoClose, so a popup hidden early does not run onComplete later.
        base.CancelInvoke();
        EventBus.GetInstance().EmitOnce(EventDef.PLAY_INSTER_AD);
    }

    /// <summary>
    /// Reads _uIParams, so Init must have run before the 2.5-second timer fires.
    /// </summary>
    void DoClose()
    {
        GameCtrl.Instance.CloseSunCollectCompleteUI();
        _uIParams.onComplete?.Invoke();
    }

    /// <summary>
    /// Any reward type other than the four listed throws, so Init fails for it.
    /// </summary>
    private Sprite GetSpriteRewardIcon(Constant.RewardKey rewardName)
    {
        switch (rewardName)
        {
            case Constant.RewardKey.sun:
                return spIconSunlight;
            case Constant.RewardKey.golden_apple:
                return spIconGoldenApple;
            case Constant.RewardKey.red_apple:
                return spIconRedApple;
            case Constant.RewardKey.gold:
                return spIconCoin;
            default:
                throw new Exception("Unsupported receive type.");
        }
    }

    /// <summary>
    /// Sun rewards get the "use" form of the title and other rewards the congratulation form; any
    /// rate above 1 puts the number in front, so a rate of 3 gives "3" followed by the multiplier
    /// text.
    /// </summary>
    private string GetTitleRateStr(int adRate)
    {
        //收集阳光1:普通领取使用 n倍领取使用 2:恭喜获得 n倍领取
        if (_uIParams.rewardType == Constant.RewardKey.sun)
        {
            if (adRate <= 1)
            {
                return "普通领取使用";
            }
            else
            {
                return adRate + "倍领取使用";
            }
        }
        else
        {
            if (adRate <= 1)
            {
                return "恭喜获得";
            }
            else
            {
                return adRate + "倍领取";
            }
        }
    }




}
