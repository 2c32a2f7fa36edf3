/*
 * Coupon withdrawal content. On enable it subscribes to the cash-data-loaded event, then either
 * uses the cached cash data or emits a refresh request so the data arrives later through that
 * event. Refresh waits for the end of the frame, writes the description, and broadcasts gold,
 * money, exchange rate and the full data, which the pad listens for, before rebuilding the layout.
 * The cash button checks login, takes the pad's selected option, compares it with the cached money
 * and posts the withdrawal request. Outcomes become toasts, a login UI or refresh events, and
 * OnDisable clears the cached data in CashDataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContentCashCoupon : MonoBehaviour
{
    public GameObject objUserInfoPad;
    public GameObject objCashPad;
    public GameObject objCashDescPad;
    public Button cashRecordBtn;
    public Button btnMoreReward;
    public Button btnCash;

    public Text textCashDesc;


    private void OnEnable()
    {
        cashRecordBtn.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenWithdrawalsRecordUI(GameCtrl.Instance.withdrawUI.transform);
        });

        // Subscribed before the cache check, so a load that the refresh request finishes
        // synchronously is still received.
        EventBus.GetInstance().AddListener(EventDef.LOAD_CASH_DATA_SUCCESS, OnLoadCashDataSuccess);

        PayInfoS2C cashData = CashDataManager.GetInstance().GetCashData();
        if (cashData == null)
        {
            EventBus.GetInstance().Emit(EventDef.REFRESH_CASH_DATA, null);
        }
        else
        {
            OnLoadCashDataSuccess(cashData);
        }

        btnCash.onClick.AddListener(OnClickedCash);
        btnMoreReward.onClick.AddListener(OnClickMoreRewardBtn);

        OnReLayoutSV();
    }

    private void OnDisable()
    {
        cashRecordBtn.onClick.RemoveAllListeners();
        CashDataManager.GetInstance().ClearData();
        EventBus.GetInstance().RemoveListener(EventDef.LOAD_CASH_DATA_SUCCESS, OnLoadCashDataSuccess);

        btnCash.onClick.RemoveAllListeners();
        btnMoreReward.onClick.RemoveAllListeners();
    }

    private void OnLoadCashDataSuccess(object param)
    {
        StartCoroutine(Refresh((PayInfoS2C)param));
    }
    
    private IEnumerator Refresh(PayInfoS2C jo)
    {
        // Deferred to the end of the frame, so the fields update after the current frame's work
        // even when called directly from OnEnable.
        yield return new WaitForEndOfFrame();

        // Literal backslash-n sequences become <br> first, then every <br> becomes a real newline:
        // "a\\nb<br>c" ends as the three lines a, b and c.
        textCashDesc.text = jo.desc.Replace("\\n","<br>").Replace("<br>","\n");
        EventBus.GetInstance().Emit(EventDef.UPDATE_USER_GOLD, jo.gold);
        EventBus.GetInstance().Emit(EventDef.UPDATE_USER_MONEY, jo.amount);
        EventBus.GetInstance().Emit(EventDef.UPDATE_MONEY_EXCHANGE_RATE, jo.exchange_rate);

        EventBus.GetInstance().Emit(EventDef.UPDATE_CASH_PAD, jo);
        OnReLayoutSV();
    }
    
    private void OnReLayoutSV(object param = null)
    {
        // Runs 0.1 s later through LeanTween, then forces this content's RectTransform to rebuild
        // and its ContentSizeFitter to resize the height.
        LeanTween.delayedCall(0.1f, () =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());
            transform.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        });
    }

    private void OnClickMoreRewardBtn()
    {
    }

    private void OnClickedCash()
    {
        if (!NativeUtils.IsLogin())
        {
            GameCtrl.Instance.OpenWXLoadingUI(null);
            return;
        }

        // The pad sets its selection when it receives UPDATE_CASH_PAD data.
        CashItemInfo info = objCashPad.GetComponent<PadCashCoupon>().GetSelectedCashItemInfo();

        // Missing cached data counts as 0, so any option with positive money is refused with a
        // toast.
        if ((CashDataManager.GetInstance().GetCashData()?.amount ?? 0) < info.money)
        {
            GameCtrl.Instance.OpenToastUI("金币不足", "", 2f);
            return;
        }

        DoCash(info);
    }

    private void DoCash(CashItemInfo info)
    {
        Debug.Log("DoCash: " + info.ToString());
        PayStartC2S param = new PayStartC2S();
        param.id = info.id;
        BaseSingleton<NetUtils>.Instance.PostRequest<PayStartC2S, PayStartS2C>(
            Constant.PAY_START,
            param,
            cbSuccess: res =>
            {
                // Code 0 is success; 20513 opens the same WX loading UI as the failed login check;
                // any other code shows the server message.
                if (res.code == 0)
                {
                    GameCtrl.Instance.OpenToastUI("提现成功", "", 3f);
                    EventBus.GetInstance().Emit(EventDef.REFRESH_ALL_UI, null);
                    // Besides the shared refresh, this content emits a one-time top toast event
                    // and calls GameMain's ad check with the withdraw_success position.
                    EventBus.GetInstance().EmitOnce(EventDef.SHOW_OTHER_USER_REWARD_TOP_TOAST);
                    GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.withdraw_success);
                }
                else if (res.code == 20513)
                {
                    GameCtrl.Instance.OpenWXLoadingUI(null);
                }
                else
                {
                    Debug.Log("提现失败：" + res.msg);
                    GameCtrl.Instance.OpenToastUI(res.msg, "", 3f);
                }
            },
            cbFail: err =>{
                GameCtrl.Instance.OpenToastUI(err, "", 3f);
            }
        ); 
    }
}
