/*
 * Normal withdrawal content. It follows the same flow as the coupon content but reads the
 * selection from PadCashNormal and has no record or more-reward buttons. Enabling subscribes to
 * the cash-data-loaded event, then either refreshes from cached data or emits a refresh request.
 * Refresh waits for the end of the frame, sets the description, broadcasts the user values and the
 * full data to the pad, and rebuilds the layout. Clicking cash checks login and compares the
 * cached money with the selected option before posting the withdrawal, and a success only shows a
 * toast and emits the refresh-all event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContentCashNormal : MonoBehaviour
{
    public GameObject objUserInfoPad;
    public GameObject objCashPad;
    public GameObject objCashDescPad;
    public Button btnCash;
    
    public Text textCashDesc;

    private void OnEnable()
    {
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

        OnReLayoutSV();
    }

    private void OnDisable()
    {
        // Clears the cash data cached in CashDataManager, which the coupon content also reads.
        CashDataManager.GetInstance().ClearData();
        EventBus.GetInstance().RemoveListener(EventDef.LOAD_CASH_DATA_SUCCESS, OnLoadCashDataSuccess);

        btnCash.onClick.RemoveAllListeners();
    }

    private void OnLoadCashDataSuccess(object param)
    {
        // The event payload is cast to PayInfoS2C without a check, so emitters must send that
        // type.
        StartCoroutine(Refresh((PayInfoS2C)param));
    }
    
    private IEnumerator Refresh(PayInfoS2C jo)
    {
        yield return new WaitForEndOfFrame();

        // Example: the server text "x\\ny" becomes "x<br>y" and then "x\ny" with a real line
        // break.
        textCashDesc.text = jo.desc.Replace("\\n", "<br>").Replace("<br>","\n");
        EventBus.GetInstance().Emit(EventDef.UPDATE_USER_GOLD, jo.gold);
        EventBus.GetInstance().Emit(EventDef.UPDATE_USER_MONEY, jo.amount);
        EventBus.GetInstance().Emit(EventDef.UPDATE_MONEY_EXCHANGE_RATE, jo.exchange_rate);

        EventBus.GetInstance().Emit(EventDef.UPDATE_CASH_PAD, jo);
        OnReLayoutSV();
    }
    
    private void OnReLayoutSV(object param = null)
    {
        // Runs 0.1 s later, then rebuilds this content's layout and vertical size; it is called
        // both on enable and after each refresh.
        LeanTween.delayedCall(0.1f, () =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());
            transform.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        });
    }

    private void OnClickedCash()
    {
        if (!NativeUtils.IsLogin())
        {
            GameCtrl.Instance.OpenWXLoadingUI(null);
            return;
        }

        CashItemInfo info = objCashPad.GetComponent<PadCashNormal>().GetSelectedCashItemInfo();

        // An option costing more than the cached amount is stopped here before any request is
        // sent; missing data counts as 0.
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
                if (res.code == 0)
                {
                    GameCtrl.Instance.OpenToastUI("提现成功", "", 3f);
                    EventBus.GetInstance().Emit(EventDef.REFRESH_ALL_UI, null);
                }
                else if (res.code == 20513)
                {
                    // Server code 20513 leads to the same UI as the failed login check above.
                    GameCtrl.Instance.OpenWXLoadingUI(null);
                }
                else
                {
                    Debug.Log("-----------------------提现失败：" + res.msg);
                    GameCtrl.Instance.OpenToastUI(res.msg, "", 3f);
                }
            },
            cbFail: err =>{
                GameCtrl.Instance.OpenToastUI(err, "", 3f);
            }
        );
    }
}
