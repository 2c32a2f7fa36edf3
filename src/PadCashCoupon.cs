/*
 * Option pad that receives the full cash data through the UPDATE_CASH_PAD event, fills its child
 * CashItem tiles from the server item list and tracks which option is selected. On each update the
 * first tile is selected and its click is replayed so the cost texts show its gold and coupon
 * cost. Tile clicks come back through OnClickCashItem, which checks the cached money and coupons,
 * then records the selection and restyles every tile. ReLayout rebuilds both rect transforms and
 * emits RELAYOUT_CASH_SV for the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PadCashCoupon : MonoBehaviour, IOnClickCashItem
{
    public Text normalListTitleText;
    public Text payTicketListTitleText;
    public Text needGoldNumText;
    public Text needPayTicketNumText;
    public GameObject normalCashListObj;
    public GameObject payTicketCashListObj;



    private readonly List<CashItem> _normalCashItemList = new List<CashItem>();
    private readonly List<CashItem> _payTicketCashItemList = new List<CashItem>();

    private PayInfoS2C _cashData;

    private CashItemInfo _selectedCashInfo;

    public CashItemInfo GetSelectedCashItemInfo()
    {
        Debug.Log("---------------------_selectedCashInfo " + _selectedCashInfo);
        return _selectedCashInfo;
    }

    private void OnEnable()
    {
        // Gathered from the children on each enable and cleared on disable, so the order follows
        // the hierarchy; GetComponentsInChildren without includeInactive skips tiles that are
        // inactive at that moment.
        _normalCashItemList.AddRange(normalCashListObj.GetComponentsInChildren<CashItem>());

        EventBus.GetInstance().AddListener(EventDef.UPDATE_CASH_PAD, OnUpdateCashPad);
        ReLayout();
    }

    private void OnDisable()
    {
        _normalCashItemList.Clear();
        EventBus.GetInstance().RemoveListener(EventDef.UPDATE_CASH_PAD, OnUpdateCashPad);
        _cashData = null;
        _selectedCashInfo = null;
    }
    
    private void OnUpdateCashPad(object obj)
    {
        _cashData = (PayInfoS2C)obj;

        normalListTitleText.text = "普通提现（不需要优惠券）";
        payTicketListTitleText.text = "优惠券提现";
        
        RenderNormalCashList(_cashData.list);
        
        // The first tile is the initial selection: it is styled as selected, its click is replayed
        // to fill the cost texts, and _selectedCashInfo is set directly, so it holds even when the
        // click's money or coupon check returns early.
        _normalCashItemList[0].MaybeSelect(_normalCashItemList[0].GetData().id);
        _normalCashItemList[0].OnClickBtn(false);
        _selectedCashInfo = _normalCashItemList[0].GetData();
        
        ReLayout();
    }

    private void RenderNormalCashList(PayInfoS2C.Item[] data)
    {
        for (int i = 0; i < _normalCashItemList.Count; i++)
        {
            // Tiles beyond the data length are hidden: with 6 tiles and 4 items, tiles 0 to 3 are
            // filled and shown and tiles 4 and 5 are deactivated.
            if (i >= data.Length)
            {
                _normalCashItemList[i].gameObject.SetActive(false);
            }
            else
            {
                CashItemInfo info = new CashItemInfo();
                PayInfoS2C.Item item = data[i];
                info.id = item.id;
                info.money = item.amount;
                info.gold = item.gold;
                // Same two-step conversion as the content descriptions: literal backslash-n to
                // <br>, then <br> to a newline.
                info.cashDesc = item.desc.Replace("\\n", "<br>").Replace("<br>","\n");
                info.coupon = item.coupon;
                _normalCashItemList[i].Init(info, this);
                _normalCashItemList[i].gameObject.SetActive(true);
            }
        }
    }

    public void OnClickClockInCashItem(CashItemInfo info)
    {
        
    }

    public void OnClickCashItem(CashItemInfo info, bool isShowNoMoneyMsg)
    {
        // The cost texts update before the checks, so a refused option still shows its costs.
        needGoldNumText.text = "-" + info.gold;
        needPayTicketNumText.text = "-" + info.coupon;
        
        // Money is checked before coupons, so when both fall short only the money toast appears;
        // on either failure the previous selection stays.
        if (_cashData.amount < info.money)
        {
            GameCtrl.Instance.OpenToastUI("金币不足", "", 3f);
            return;
        }
        else if (_cashData.coupon < info.coupon)
        {
            GameCtrl.Instance.OpenToastUI("优惠券不足", "", 3f);
            return;
        }
        
        Debug.Log("--------------------OnClickCashItem "+ info.money);
        _selectedCashInfo = info;
        // Every tile gets the id; only the tile whose data id matches turns selected, and the rest
        // turn normal.
        _normalCashItemList.ForEach(item =>
        {
            item.MaybeSelect(info.id);
        });
        
        ReLayout();
    }
    
    private void ReLayout()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(normalCashListObj.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.gameObject.GetComponent<RectTransform>());
        transform.gameObject.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        transform.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        // Emitted after this pad's own rebuild, so the listener lays out the scroll view with the
        // pad's new size.
        EventBus.GetInstance().Emit(EventDef.RELAYOUT_CASH_SV);
    }
}
