/*
 * Shows received rewards. Init fills the fixed reward slots and starts a countdown that closes the
 * screen automatically. Both OK and the countdown end go through DoClose, which scales the dialog
 * out and then calls the caller's onComplete. While the screen is enabled, the background light
 * rotates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReceiveCompleteUI : MonoBehaviour
{
	public Image imgBgLight;
	public GameObject objReceiveInfo;
	public Text timeText;
	public Button okBtn;
	public ReceiveItem[] receiveItemA;
	public Sprite spIconSunlight;
	public Sprite spIconGoldenApple;
	public Sprite spIconRedApple;
	public Sprite spIconCoin;
	public Sprite spIconCoupon;

	float nextTime = 5;

	UIParams _uIParams;

	public void Init(UIParams m_uIParams)
    {
		_uIParams = m_uIParams;
        for (int i = 0; i < receiveItemA.Length; i++)
        {
			// Slots beyond the reward count are hidden, and rewards beyond the slot count are not
			// shown.
			if (i < _uIParams.rewardItems.Length)
            {
				receiveItemA[i].gameObject.SetActive(true);
				receiveItemA[i].imgIcon.sprite = GetSpriteRewardIcon(_uIParams.rewardItems[i].rewardType);
				receiveItemA[i].imgIcon.SetNativeSize();
				receiveItemA[i].textNum.text = "+" + _uIParams.rewardItems[i].rewardNum;
			}
            else
            {
				receiveItemA[i].gameObject.SetActive(false);
			}
        }

		// Rebuilding first lets the size fitter measure only the slots just activated.
		LayoutRebuilder.ForceRebuildLayoutImmediate(objReceiveInfo.GetComponent<RectTransform>());

		objReceiveInfo.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();

		StartRunNextTime();
	}

    public void StartRunNextTime()
    {
		LeanTween.cancel(gameObject);
		// Counts from 6 down to 1 over 5 seconds. The (int) truncation shows 6 at the start and
		// then each lower whole number down to 1; for example, 3.5 after 2.5 seconds shows 3.
		LeanTween.value(gameObject, nextTime + 1, 1f, nextTime).setOnUpdate((float f) =>
		{
			timeText.text = (int)f + "秒后自动关闭";
		}).setOnComplete(()=> {
			DoClose();
		});
	}

    private void OnEnable()
    {
		imgBgLight.transform.rotation = Quaternion.identity;
		// Half a turn every 10 seconds, restarting from the beginning each loop.
		LeanTween.rotateZ(imgBgLight.gameObject, 180, 10).setLoopClamp();
		okBtn.onClick.AddListener(DoClose);
	}

    private void OnDisable()
    {
		CancelInvoke();
        LeanTween.cancel(imgBgLight.gameObject);
        // Cancelling on disable stops the countdown from closing a hidden screen.
        LeanTween.cancel(gameObject);
        okBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Runs once, from the timer or from OK; onComplete runs after the scale-out ends and after the
    /// screen closes.
    /// </summary>
    void DoClose()
    {
		// 关闭只走一次：停掉倒计时并摘掉OK
		LeanTween.cancel(gameObject);
		okBtn.onClick.RemoveListener(DoClose);
		// Expects a child named "dlg"; its scale-out must finish before the screen closes.
		LeanTween.scale(transform.Find("dlg").gameObject, Vector3.zero, .3f).setOnComplete(() =>
		{
			GameCtrl.Instance.CloseReceiveCompleteUI();
			_uIParams.onComplete?.Invoke();
		});
	}

    Sprite GetSpriteRewardIcon(Constant.RewardKey rewardName)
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
			// Gold and asset share the coin icon. Any other key throws, which stops Init.
			case Constant.RewardKey.asset:
				return spIconCoin;
			case Constant.RewardKey.coupon:
				return spIconCoupon;
			default:
				throw new Exception("Unsupported receive type.");
		}
    }

    public class UIParams
    {
		public RewardItem[] rewardItems;

		public Action onComplete;

		public class RewardItem
        {
			public Constant.RewardKey rewardType;
			public int rewardNum;
			public float rate = 1;
			public UpTaskS2C upTaskS2C;
		}
    }

}
