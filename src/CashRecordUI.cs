/*
 * Withdrawal history panel that reloads every page from the server, starting at page 1, each time
 * it is enabled. Each successful page is rendered into row objects under the scroll content;
 * existing children are reused and only the shortfall is instantiated. A non-empty page triggers
 * the request for the next page. The chain ends on the first empty, null or failed page: surplus
 * rows from an earlier, longer list are destroyed, and if no rows were filled the list is swapped
 * for the empty-history text. _itemCount counts the rows filled so far in the current load.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashRecordUI : MonoBehaviour
{
    public Button btnClose;

    public Text textNoRecord;
    public ScrollRect svRecordList;
    public GameObject prefabRecordItem;

    private int _itemCount;

    private void Start()
    {
        btnClose.onClick.AddListener(() =>
        {
            GameCtrl.Instance.CloseWithdrawalsRecordUI();
        });
    }

    private void OnEnable()
    {
        svRecordList.gameObject.SetActive(true);
        textNoRecord.gameObject.SetActive(false);

        // Reset before loading so rows from the previous opening are overwritten from index 0
        // instead of appended.
        _itemCount = 0;
        LoadCashRecord(1);
    }

    private void LoadCashRecord(int page)
    {
        Debug.Log("LoadCashRecord, page: " + page);
        PayHistoryC2S param = new PayHistoryC2S();
        param.page = page;
        BaseSingleton<NetUtils>.Instance.PostRequest<PayHistoryC2S, PayHistoryS2C[]>(
            Constant.PAY_HISTORY,
            param,
            cbSuccess: res =>
            {
                if (res != null)
                {
                    RenderCashRecordItems(res.data, page);
                    if (res.data != null && res.data.Length > 0)
                    {
                        // Pages are requested one after another, each from inside the previous
                        // page's success callback.
                        LoadCashRecord(page + 1);
                    }
                }
                else
                {
                    RenderCashRecordItems(null, page);
                }
            },
            cbFail: err =>
            {
                RenderCashRecordItems(null, page);
            }
        );
    }

    private void RenderCashRecordItems(PayHistoryS2C[] items, int page)
    {
        Debug.Log("RenderCashRecordItems, page: " + page);
        if (items == null || items.Length == 0)
        {
            RenderEnd();
            return;
        }

        // Example: with 10 rows filled, 5 new items and 12 existing children, num is 15, so 3 rows
        // are instantiated and children 10 to 14 are initialized.
        int num = _itemCount + items.Length;
        int existedItemNum = svRecordList.content.transform.childCount;
        if (num > existedItemNum)
        {
            for (int i = 0; i < num - existedItemNum; i++)
            {
                Instantiate(prefabRecordItem, svRecordList.content.transform);
            }
        }

        for (int i = 0; i < items.Length; i++)
        {
            PayHistoryS2C itemData = items[i];
            svRecordList.content.transform.GetChild(_itemCount + i).GetComponent<CashRecordItem>().Init(itemData);
        }

        _itemCount += items.Length;
        svRecordList.content.GetComponent<ContentSizeFitter>().SetLayoutVertical();
    }
    
    private void RenderEnd()
    {
        Transform contentTrans = svRecordList.content.transform;
        // DestroyImmediate makes childCount drop at once; with Destroy the child would stay until
        // later and this loop would never end.
        while (contentTrans.childCount > _itemCount)
        {
            DestroyImmediate(contentTrans.GetChild(contentTrans.childCount - 1).gameObject);
        }

        if (_itemCount == 0)
        {
            svRecordList.gameObject.SetActive(false);
            textNoRecord.gameObject.SetActive(true);
        }
    }
}
