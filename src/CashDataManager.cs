/*
 * Keeps the latest pay-info response from the server in one shared instance, created the first
 * time GetInstance is called. An event on the EventBus starts a PAY_INFO post. When the post
 * succeeds, the result is stored and sent out with LOAD_CASH_DATA_SUCCESS. When it fails, the
 * stored value is set back to null, so GetCashData returns null until a request succeeds.
 */
using UnityEngine;

public class CashDataManager
{

    private static CashDataManager _instance;
    private PayInfoS2C _cashData;
    /// <summary>
    /// The constructor is private, so the only instance comes from GetInstance, and the
    /// REFRESH_CASH_DATA listener is added once, when that instance is built.
    /// </summary>
    private CashDataManager()
    {
        EventBus.GetInstance().AddListener(EventDef.REFRESH_CASH_DATA, OnRefreshCashData);
    }

    public static CashDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new CashDataManager();
        }
        return _instance;
    }

    public PayInfoS2C GetCashData()
    {
        return _cashData;
    }

    public void ClearData()
    {
        _cashData = null;
    }

    private void OnRefreshCashData(object param)
    {
        SendPayInfo();
    }

    private void SendPayInfo()
    {
        NetUtils.Instance.PostRequest<NetMessageC2S, PayInfoS2C>(Constant.PAY_INFO, new NetMessageC2S(), (NetMessageS2C<PayInfoS2C> res) =>
        {
            Debug.Log("--------------SendPayInfo  " + res.data);
            _cashData = res.data;
            Debug.Log("--------------_cashData  " + _cashData.ToString());
            EventBus.GetInstance().Emit(EventDef.LOAD_CASH_DATA_SUCCESS, _cashData);
        }, (err) =>
        {
            Debug.Log("加载提现数据失败：" + err);
            _cashData = null;
        });
    }
}
