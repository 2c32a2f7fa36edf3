/*
 * Drives a cash-out pad: it collects the CashItem slots under normalCashListObj when enabled,
 * fills them from the PayInfoS2C payload that arrives on UPDATE_CASH_PAD, and serves as the
 * IOnClickCashItem callback each slot is initialised with. After every update the first slot
 * becomes the default selection. Clicks then change _selectedCashInfo, the description text and
 * every slot's selected state. Each change ends in ReLayout, which rebuilds the layouts and tells
 * the enclosing scroll view to re-measure.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PadCashNormal : MonoBehaviour, IOnClickCashItem
{
    public Text cashDescText;
    public Button cashRecordBtn;
    public GameObject normalCashListObj;
    private PayInfoS2C _cashData;
    private readonly List<CashItem> _normalCashItemList = new List<CashItem>();

    private CashItemInfo _selectedCashInfo;

    public CashItemInfo GetSelectedCashItemInfo()
    {
        return _selectedCashInfo;
    }


    private void OnEnable()
    {
        // OnDisable clears this list, so repeated enable and disable cycles do not add the same
        // slots twice.
        _normalCashItemList.AddRange(normalCashListObj.GetComponentsInChildren<CashItem>());

        EventBus.GetInstance().AddListener(EventDef.UPDATE_CASH_PAD, OnUpdateCashPad);

        cashRecordBtn.onClick.AddListener((() => { GameCtrl.Instance.OpenWithdrawalsRecordUI(GameCtrl.Instance.withdrawUI.transform); }));
        ReLayout();
    }


    private void OnDisable()
    {
        _normalCashItemList.Clear();

        EventBus.GetInstance().RemoveListener(EventDef.UPDATE_CASH_PAD, OnUpdateCashPad);
        cashRecordBtn.onClick.RemoveAllListeners();
        _cashData = null;
        _selectedCashInfo = null;
    }


    private void OnUpdateCashPad(object obj)
    {
        _cashData = (PayInfoS2C)obj;
        RenderNormalCashList(_cashData.list);

        // Slot 0 is indexed directly, so the pad needs at least one CashItem child for this
        // default selection.
        _normalCashItemList[0].MaybeSelect(_normalCashItemList[0].GetData().id);
        _normalCashItemList[0].OnClickBtn(false);
        _selectedCashInfo = _normalCashItemList[0].GetData();
        ReLayout();
    }

    private void RenderNormalCashList(PayInfoS2C.Item[] data)
    {
        for (var index = 0; index < _normalCashItemList.Count; index++)
        {
            // Slots beyond the payload are hidden and payload items beyond the slot count are
            // dropped, e.g. 6 slots and 4 items leave slots 4 and 5 inactive.
            if (index >= data.Length)
            {
                _normalCashItemList[index].gameObject.SetActive(false);
            }
            else
            {
                var info = new CashItemInfo();
                var item = data[index];
                info.id = item.id;
                info.money = item.amount;
                info.gold = item.gold;
                // Both literal backslash-n sequences and <br> tags become real line breaks: the
                // first Replace turns \n into <br>, then the second turns every <br> into a
                // newline.
                info.cashDesc = item.desc.Replace("\\n", "<br>").Replace("<br>", "\n");
                _normalCashItemList[index].Init(info, this);
                _normalCashItemList[index].gameObject.SetActive(true);
            }
        }
    }

    public void OnClickClockInCashItem(CashItemInfo info)
    {
    }

    public void OnClickCashItem(CashItemInfo info, bool isShowNoMoneyMsg = true)
    {
        if (_cashData.amount < info.money && isShowNoMoneyMsg)
        {
            Debug.Log("-------------------------------------OnClickCashItem info " + info);
        }

        cashDescText.text = StrConfig.WITHDRAW_ITEM_INFO.Replace("{n}", info.money.ToString())
            .Replace("{rmb}", Constant.ToFixedFloor(_cashData.amount, 2));

        _selectedCashInfo = info;
        _normalCashItemList.ForEach(item => { item.MaybeSelect(info.id); });
        ReLayout();
    }

    private void ReLayout()
    {
        // The list is rebuilt before the pad itself so the pad's size is computed from the updated
        // children.
        LayoutRebuilder.ForceRebuildLayoutImmediate(normalCashListObj.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.gameObject.GetComponent<RectTransform>());
        transform.gameObject.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        transform.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        EventBus.GetInstance().Emit(EventDef.RELAYOUT_CASH_SV);
    }
}
