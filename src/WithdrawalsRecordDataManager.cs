/*
 * Keeps a lazily created singleton cache of record pages, with one list per RecordStatus value
 * (index 0 withdraw, 1 reward). REFRESH_WITHDRAW_RECORD_DATA makes it request page 1 for the given
 * tab. A non-empty reply replaces that tab's list and is emitted to the UI if the tab is still
 * selected, while paging adds later pages through AddRankingData. The UI clears everything when it
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class WithdrawalsRecordDataManager
{
    private static WithdrawalsRecordDataManager _instance;
    private List<PayHistoryS2C>[] _dataA = new List<PayHistoryS2C>[2];

    private WithdrawalsRecordDataManager()
    {
        for (var i = 0; i < _dataA.Length; i++)
        {
            _dataA[i] = new List<PayHistoryS2C>();
        }

        // Subscribed once, when the singleton is first created.
        EventBus.GetInstance().AddListener(EventDef.REFRESH_WITHDRAW_RECORD_DATA, OnRefreshData);
    }

    public static WithdrawalsRecordDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new WithdrawalsRecordDataManager();
        }

        return _instance;
    }

    public void AddRankingData(int index, PayHistoryS2C[] ranks)
    {
        _dataA[index].AddRange(ranks);
    }

    public PayHistoryS2C[] GetData(int index)
    {
        // Returns a copy, so callers cannot change the cached list.
        return _dataA[index].ToArray();
    }

    public void ClearAllRankingData()
    {
        for (var i = 0; i < _dataA.Length; i++)
        {
            _dataA[i].Clear();
        }
    }

    private void ClearRankingData(int index)
    {
        _dataA[index].Clear();
    }

    private void SetRankingData(int index, PayHistoryS2C[] res)
    {
        _dataA[index].Clear();
        _dataA[index].AddRange(res);

        // 只画到请求它的标签页；已切走的标签页回来时从缓存画
        if (index == (int)WithdrawalsRecordUI.GetInstance().RECORD_STATUS)
        {
            EventBus.GetInstance().Emit(EventDef.LOAD_WITHDRAW_RECORD_DATA_SUCCESS, _dataA[index].ToArray());
        }
    }

    private string GetUrl(WithdrawalsRecordUI.RecordStatus rs)
    {
        switch (rs)
        {
            case WithdrawalsRecordUI.RecordStatus.WITHDRAW:
                return Constant.PAY_HISTORY;
            case WithdrawalsRecordUI.RecordStatus.REWARD:
                return Constant.REWARD_HISTORY;
        }

        return "";
    }

    private void OnRefreshData(object param)
    {
        var status = (WithdrawalsRecordUI.RecordStatus)param;
        var url = GetUrl(status);
        // A refresh always starts from page 1; later pages come through
        // WithdrawalsRecordUI.LoadAddListData.
        PayHistoryC2S data = new PayHistoryC2S
        {
            page = 1,
        };
        Debug.Log("---------------------OnRefreshData ");
        BaseSingleton<NetUtils>.Instance.PostRequest(url, data, ((NetMessageS2C<PayHistoryS2C[]> res) =>
        {
            if (res.code != 0)
            {
                GameCtrl.Instance.OpenToastUI(res.msg, "", 3);
            }
            else
            {
                Debug.Log("---------------------PostRequest ");
                // The no-record text is toggled only for the tab still on screen, so a late reply
                // for another tab does not override it.
                if (status == WithdrawalsRecordUI.GetInstance().RECORD_STATUS)
                {
                    WithdrawalsRecordUI.GetInstance().SetShowNoRecordText(res.data == null || res.data.Length == 0);
                }

                if (res.data == null || res.data.Length == 0)
                {
                    // An empty reply leaves the tab's cache unchanged and skips the panel-open
                    // event.
                    return;
                }

                SetRankingData((int)status, res.data);

                EventBus.GetInstance().EmitOnce(EventDef.OPEN_WITHDRAW_RECORD_PANEL);
            }
        }), ((string err) =>
        {
            Debug.Log("加载任务数据失败：" + err);
            // A failed request empties this tab's cache, so the next LoadRecordData for that tab
            // fetches again.
            ClearRankingData((int)status);
        }), "http://test.api.game.example/");
    }
}
