/*
 * Runs the two-tab record window for withdrawals and rewards; the tab index equals the
 * RecordStatus value and selects panels, title objects, button sprites and cache lists. Opening
 * always lands on the withdraw tab. LoadRecordData either draws cached rows at once, or hides the
 * panels and asks WithdrawalsRecordDataManager to fetch page 1, whose reply returns as
 * LOAD_WITHDRAW_RECORD_DATA_SUCCESS and OPEN_WITHDRAW_RECORD_PANEL. Dragging to the bottom of a
 * list requests the next page and appends its rows directly. Closing destroys the rows, resets the
 * page counters and clears the shared cache, so the next opening fetches again.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithdrawalsRecordUI : MonoBehaviour
{
    // ReSharper disable once InconsistentNaming
    public enum RecordStatus
    {
        WITHDRAW,
        REWARD
    }

    private static WithdrawalsRecordUI instance;
    public Image btnBg;
    public Image panelBg;
    public Button btnClose;
    public Button goldBtn;
    public Button withdrawBtn;
    public Sprite[] btnBgSA;

    public GameObject textNoRecord; //无记录文字
    public GameObject[] titleA;
    public WithdrawRecordPanel[] objRecordPanelA;
    public GameObject prefabRecordItem;
    [HideInInspector] public RecordStatus RECORD_STATUS;

    private Vector2 scrollPosition; //向上滑动获取y为1，向下为0；

    public static WithdrawalsRecordUI GetInstance()
    {
        return instance;
    }

    private void Start()
    {
        // Set in Start, so GetInstance returns null until this object has started once, and the
        // data manager and scroll views both call it.
        instance = this;
    }

    private void OnScrollViewValueChanged(Vector2 v2)
    {
        // Stores the latest normalized position of whichever panel scrolled last.
        scrollPosition = v2;
    }

    private void OnEnable()
    {
        for (var i = 0; i < objRecordPanelA.Length; i++)
        {
            // Each panel is initialised before its scrollRect is used, since Init is what fills
            // that field.
            objRecordPanelA[i].Init();
            objRecordPanelA[i].scrollRect.onValueChanged.AddListener(OnScrollViewValueChanged);
        }

        objRecordPanelA[(int)RECORD_STATUS].gameObject.SetActive(true);
        Debug.Log("---------------- RECORD_STATUS " + (int)RECORD_STATUS);
        textNoRecord.gameObject.SetActive(false);
        btnClose.onClick.AddListener(GameCtrl.Instance.CloseWithdrawalsRecordUI);
        goldBtn.onClick.AddListener(OnClickGoldBtn);
        withdrawBtn.onClick.AddListener(OnClickWithdrawBtn);

        EventBus.GetInstance().AddListener(EventDef.LOAD_WITHDRAW_RECORD_DATA_SUCCESS, OnLoadDataSuccess);
        // Each opening starts on the withdraw tab and loads it.
        OnClickWithdrawBtn();
    }

    private void OnDisable()
    {
        for (var i = 0; i < objRecordPanelA.Length; i++)
        {
            objRecordPanelA[i].scrollRect.onValueChanged.RemoveAllListeners();
        }

        btnClose.onClick.RemoveAllListeners();
        goldBtn.onClick.RemoveAllListeners();
        withdrawBtn.onClick.RemoveAllListeners();

        // Rows are destroyed and page counters reset so the next opening starts again from page 1.
        ClearList();

        InitUIPage();
        _isLoadingAdd = false;

        EventBus.GetInstance()?.RemoveListener(EventDef.LOAD_WITHDRAW_RECORD_DATA_SUCCESS, OnLoadDataSuccess);
        WithdrawalsRecordDataManager.GetInstance().ClearAllRankingData();
    }

    private void InitUIPage()
    {
        for (var i = 0; i < uiPageA.Length; i++)
        {
            uiPageA[i] = 1;
        }
    }

    private void OnClickWithdrawBtn()
    {
        RECORD_STATUS = RecordStatus.WITHDRAW;
        SetShowNoRecordText(false);
        ShowBtnBg(RECORD_STATUS);
        ShowTitle(RECORD_STATUS);
        ShowPanelBg(RECORD_STATUS);
        ShowPanel(RECORD_STATUS);
        LoadRecordData(RECORD_STATUS, true);
    }

    private void OnClickGoldBtn()
    {
        RECORD_STATUS = RecordStatus.REWARD;
        SetShowNoRecordText(false);

        ShowBtnBg(RECORD_STATUS);
        ShowTitle(RECORD_STATUS);
        ShowPanelBg(RECORD_STATUS);
        ShowPanel(RECORD_STATUS);
        LoadRecordData(RECORD_STATUS, true);
    }

    private void ShowTitle(RecordStatus recordStatus)
    {
        for (var i = 0; i < titleA.Length; i++)
        {
            titleA[i].gameObject.SetActive(i == (int)recordStatus);
        }
    }

    private void ShowBtnBg(RecordStatus recordStatus)
    {
        // btnBgSA needs one sprite per RecordStatus value, in enum order.
        btnBg.sprite = btnBgSA[(int)recordStatus];
    }


    private void ShowPanelBg(RecordStatus recordStatus)
    {
    }

    private void ShowPanel(RecordStatus recordStatus)
    {
        for (var i = 0; i < objRecordPanelA.Length; i++)
        {
            objRecordPanelA[i].gameObject.SetActive(i == (int)recordStatus);
        }
    }


    private void OnLoadDataSuccess(object param)
    {
        var rankData = (PayHistoryS2C[])param;
        // Drawn into the currently selected tab's panel, which is not necessarily the tab that
        // requested the data.
        SetAdvanceListData(objRecordPanelA[(int)RECORD_STATUS], rankData);
    }

    private void SetAdvanceListData(WithdrawRecordPanel panel, PayHistoryS2C[] data)
    {
        // The row count is matched to the data first, then each row is filled in order, so row i
        // shows record i.
        CreateItemUI(panel.listContent, data, prefabRecordItem);
        InitItemsUI(panel.listContent, data);
    }

    private void InitItemsUI(GameObject listObj, PayHistoryS2C[] data)
    {
        Debug.Log("---------InitItemsUI");
        var itemsUI = listObj.transform.GetComponentsInChildren<WithdrawRecordItem>(true);
        for (var i = 0; i < data.Length; i++)
        {
            itemsUI[i].Init(data[i], RECORD_STATUS);
        }
    }


    private void CreateItemUI(GameObject listObj, PayHistoryS2C[] data, GameObject prf)
    {
        Debug.Log("---------CreateItemUI");
        // Grows or shrinks the child count to data.Length: 3 rows and 5 records instantiate 2,
        // while 7 rows and 5 records remove the first child twice. DestroyImmediate makes the
        // removed rows disappear before InitItemsUI collects the children; Destroy would only
        // remove them at the end of the frame.
        var addCount = data.Length - listObj.transform.childCount;
        if (addCount > 0)
        {
            for (var i = 0; i < addCount; i++)
            {
                Instantiate(prf, listObj.transform);
            }
        }
        else
        {
            for (var i = 0; i < -addCount; i++)
            {
                DestroyImmediate(listObj.transform.GetChild(0).gameObject);
            }
        }
    }

    public void OnScrollViewEndDrag(string panelName)
    {
        // Normalized y is 0 at the bottom, so only a drag that ends at the bottom of the list asks
        // for the next page.
        if (scrollPosition.y > 0)
        {
            return;
        }

        switch (RECORD_STATUS)
        {
            case RecordStatus.WITHDRAW:
                LoadAddListData(RecordStatus.WITHDRAW, Constant.PAY_HISTORY, objRecordPanelA[0]);
                break;
            case RecordStatus.REWARD:
                LoadAddListData(RecordStatus.REWARD, Constant.REWARD_HISTORY, objRecordPanelA[1]);
                break;
        }
    }

    private int[] uiPageA = new[] { 1, 1 };

    private bool _isLoadingAdd;

    private void LoadAddListData(RecordStatus recordStatus, string url, WithdrawRecordPanel panel)
    {
        // 上一页还没回来时不重复请求
        if (_isLoadingAdd)
        {
            return;
        }
        _isLoadingAdd = true;
        // Requests the page after the last one loaded for this tab; uiPageA starts at 1 because
        // the first page comes from the data manager's refresh.
        var data = new PayHistoryC2S
        {
            page = uiPageA[(int)recordStatus] + 1
        };
        var toastUI = GameCtrl.Instance.OpenToastUI("加载中...", "", 3f);
        BaseSingleton<NetUtils>.Instance.PostRequest(url, data, ((NetMessageS2C<PayHistoryS2C[]> res) =>
        {
            // The flag is cleared on both success and failure so a later drag can request again.
            _isLoadingAdd = false;
            if (res.code != 0)
            {
                GameCtrl.Instance.OpenToastUI(res.msg, "", 3);
            }
            else
            {
                if (res.data != null && res.data.Length != 0)
                {
                    // The counter advances only on a non-empty reply, so after an empty reply the
                    // next bottom drag asks for the same page again.
                    uiPageA[(int)recordStatus]++;
                    // New records are added to the cache as well as drawn, so switching tabs and
                    // back redraws every loaded page.
                    WithdrawalsRecordDataManager.GetInstance().AddRankingData((int)recordStatus, res.data);
                    for (var j = 0; j < res.data.Length; j++)
                    {
                        var recordItemObj = Instantiate(prefabRecordItem, panel.listContent.transform);
                        var recordItem = recordItemObj.GetComponent<WithdrawRecordItem>();
                        recordItem.Init(res.data[j], recordStatus);
                    }
                }

                if (toastUI != null)
                {
                    Destroy(toastUI);
                }
            }
        }), ((string msg) =>
        {
            _isLoadingAdd = false;
            GameCtrl.Instance.OpenToastUI(msg, "", 3);
        }), "http://test.api.game.example/");
    }

    public void LoadAddCashRecord(RecordStatus recordStatus, int page)
    {
        EventBus.GetInstance().Emit(EventDef.REFRESH_ADD_WITHDRAW_RECORD_DATA, page);
    }

    public void LoadRecordData(RecordStatus recordStatus, bool isHideRankingPanel = true)
    {
        Debug.Log("-----------------------LoadRecordData");
        var rankData = WithdrawalsRecordDataManager.GetInstance().GetData((int)recordStatus);
        Debug.Log("-----------------------rankData " + rankData.Length);
        // With nothing cached, the panels are hidden behind a loading toast only when
        // isHideRankingPanel is true; the callback shows the requesting tab, which may differ from
        // the one selected by then.
        if (rankData == null || rankData.Length == 0)
        {
            GameObject toastUI = null;
            if (isHideRankingPanel)
            {
                toastUI = GameCtrl.Instance.OpenToastUI("加载中...", "", 3f);
                HideAllPanel();
            }

            // 只留最新一次的打开回调，没等到数据的旧回调不再堆积
            EventBus.GetInstance().AddOnlyListener(EventDef.OPEN_WITHDRAW_RECORD_PANEL, o =>
            {
                ShowPanel(recordStatus);
                if (toastUI != null)
                {
                    Destroy(toastUI);
                }
            });
            // Handled by WithdrawalsRecordDataManager.OnRefreshData, which requests page 1 for
            // this tab.
            EventBus.GetInstance().Emit(EventDef.REFRESH_WITHDRAW_RECORD_DATA, (int)recordStatus);
            Debug.Log("-----------------------LoadRecordData 22 ");
        }
        else
        {
            OnLoadDataSuccess(rankData);
        }
    }

    public void SetShowNoRecordText(bool isShow)
    {
        Debug.Log("----------------------SetShowNoRecordText isShow " + isShow);
        textNoRecord.gameObject.SetActive(isShow);
    }

    private void HideAllPanel()
    {
        for (var i = 0; i < objRecordPanelA.Length; i++)
        {
            objRecordPanelA[i].gameObject.SetActive(false);
        }
    }

    private void ClearList()
    {
        for (var i = 0; i < objRecordPanelA.Length; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount and GetChild(j) stay
            // stable while this loop runs.
            for (var j = 0; j < objRecordPanelA[i].listContent.transform.childCount; j++)
            {
                Destroy(objRecordPanelA[i].listContent.transform.GetChild(j).gameObject);
            }
        }
    }
}
