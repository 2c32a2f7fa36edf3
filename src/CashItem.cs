/*
 * One selectable withdrawal option tile. Init stores the option data and a click handler, picks
 * the gold or coupon icon set by whether the option has a coupon cost, and starts the tile in the
 * normal look. The owning pad later calls MaybeSelect with the chosen id, so this tile switches
 * between the selected and normal look, and button clicks go to the handler with the stored data.
 * OnEnable wires the button and OnDisable unwires it and drops the data and handler, so Init must
 * run again after re-enabling before clicks or MaybeSelect do anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashItem : MonoBehaviour
{
    /// <summary>
    /// Chooses which sprite arrays supply the icon; only the switches in the two sprite getters
    /// read it.
    /// </summary>
    public enum ItemState
    {
        gold = 0,
        payTicket = 1,
    }

    public Image imgFgSelected;  //金边框
    public Image imgFgNormal;    //浅灰色框
    public Image imgUnlimited;

    public Image imgIcon; 
    /// <summary>
    /// Each sprite array is indexed 0 for the normal look and 1 for the selected look, so each
    /// needs at least two entries.
    /// </summary>
    public Sprite[] sprAGold;  //钱
    public Sprite[] sprAPayTicket;  //优惠券

    public Sprite[] sprAUnlimited; //还剩无限次数


    public Text textMoney;
    public Text textNeedNum;

    public Button btnCash;

    public ItemState ITEM_STATE;

    public Color colorSelectedMoney;
    public Color colorNormalMoney;



    private CashItemInfo _cashItemInfo;
    private IOnClickCashItem _clickHandler;

    public void Init(CashItemInfo info, IOnClickCashItem clickHandler)
    {
        this._cashItemInfo = info;
        this._clickHandler = clickHandler;

        textMoney.text = info.money + "元";
        
        // A positive coupon cost wins: an option costing 5 coupons and 100 gold shows "-5" with
        // coupon icons, and the gold cost is shown only when coupon is 0 or less.
        if (info.coupon > 0)
        {
            ITEM_STATE = ItemState.payTicket;
            textNeedNum.text = "-" + _cashItemInfo.coupon;
        }
        else
        {
            ITEM_STATE = ItemState.gold;
            textNeedNum.text = "-" + _cashItemInfo.gold;
        }

        imgIcon.sprite = GetNormalIconSprite(ITEM_STATE);
        imgIcon.SetNativeSize();

        ToNormal();
    }

    public CashItemInfo GetData()
    {
        return _cashItemInfo;
    }

    public void MaybeSelect(int id)
    {
        // OnDisable sets this to null, so a disabled or never-initialized tile ignores selection.
        if (_cashItemInfo == null)
        {
            return;
        }

        if (_cashItemInfo.id == id)
        {
            ToSelected();
        }
        else
        {
            ToNormal();
        }
    }
    public void UnSelect()
    {
        ToNormal();
    }

    /// <summary>
    /// After OnDisable the handler is null and clicks are dropped; isShowNoMoneyMsg is passed to
    /// the handler unchanged.
    /// </summary>
    public void OnClickBtn(bool isShowNoMoneyMsg = true)
    {
        _clickHandler?.OnClickCashItem(_cashItemInfo,isShowNoMoneyMsg);
    }

    private void OnEnable()
    {
        btnCash.onClick.AddListener(() =>
        {
            this.OnClickBtn();
        });
    }

    private void OnDisable()
    {
        // Removes every listener on the button, not only the one added in OnEnable.
        btnCash.onClick.RemoveAllListeners();
        _clickHandler = null;
        _cashItemInfo = null;
    }

    private void ToSelected()
    {
        textMoney.color = colorSelectedMoney;

        imgUnlimited.sprite = sprAUnlimited[1];
        imgUnlimited.SetNativeSize();
        
        imgIcon.sprite = GetSelectedIconSprite(ITEM_STATE);
        imgIcon.SetNativeSize();

        imgFgSelected.gameObject.SetActive(true);
        imgFgNormal.gameObject.SetActive(false);
    }

    private void ToNormal()
    {
        textMoney.color = colorNormalMoney;
        
        imgUnlimited.sprite = sprAUnlimited[0];
        imgUnlimited.SetNativeSize();
        
        imgIcon.sprite = GetNormalIconSprite(ITEM_STATE);
        imgIcon.SetNativeSize();
        
        imgFgSelected.gameObject.SetActive(false);
        imgFgNormal.gameObject.SetActive(true);
    }

    private Sprite GetSelectedIconSprite(ItemState state)
    {
        Debug.Log("------------------GetSelectedIconSprite ");
        switch (state)
        {
            case ItemState.gold:
                return sprAGold[1];
            case ItemState.payTicket:
                return sprAPayTicket[1];
        }

        // Fallback for an enum value that matches neither case.
        return sprAGold[1];
    }
    
    private Sprite GetNormalIconSprite(ItemState state)
    {
        switch (state)
        {
            case ItemState.gold:
                return sprAGold[0];
            case ItemState.payTicket:
                return sprAPayTicket[0];
        }

        return sprAGold[0];
    }
}
