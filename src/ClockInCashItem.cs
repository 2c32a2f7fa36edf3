/*
 * Tile for a check-in streak withdrawal option, with three mutually exclusive backgrounds:
 * disabled, selected and normal. Init writes the streak-day title and the money with two digits,
 * then shows the disabled look if the data says so and the normal look otherwise. MaybeSelect
 * never restyles a disabled tile, and clicks go to the handler's clock-in callback rather than the
 * general one. OnDisable clears the data and handler, so selection and clicks are ignored until
 * Init runs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockInCashItem : MonoBehaviour, ICashItem
{
    public Image imgBgDisabled;
    public Image imgBgSelected;
    public Image imgBgNormal;

    public Text textMoney;
    public Text textTitle;

    public Button btnCash;

    public Color colorDisabledMoney;
    public Color colorSelectedMoney;
    public Color colorNormalMoney;

    private CashItemInfo _cashItemInfo;
    private IOnClickCashItem _clickHandler;

    public void Init(CashItemInfo info, IOnClickCashItem clickHandler)
    {
        this._cashItemInfo = info;
        this._clickHandler = clickHandler;

        textTitle.text = "连续打卡" + info.clockInDays + "天";
        textMoney.text = Constant.ToFixedFloor(info.money, 2) + "元";

        // A disabled item starts greyed out and MaybeSelect leaves it so.
        if (info.disabled)
        {
            ToDisable();
        }
        else
        {
            ToNormal();
        }
    }

    public CashItemInfo GetData()
    {
        return _cashItemInfo;
    }

    public void MaybeSelect(int id)
    {
        // Returns early for disabled tiles, so they keep the grey look even when their id matches
        // the selected one.
        if (_cashItemInfo == null || _cashItemInfo.disabled)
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

    /// <summary>
    /// UnSelect has no disabled check, so calling it on a disabled tile switches that tile to the
    /// normal look.
    /// </summary>
    public void UnSelect()
    {
        ToNormal();
    }

    private void OnEnable()
    {
        // The click passes the stored data as is; on a tile re-enabled without Init the handler is
        // null and the click does nothing.
        btnCash.onClick.AddListener(() =>
        {
            if(_clickHandler != null)
            {
                _clickHandler.OnClickClockInCashItem(_cashItemInfo);
            }
        });
    }

    private void OnDisable()
    {
        btnCash.onClick.RemoveAllListeners();
        _cashItemInfo = null;
        _clickHandler = null;
    }

    private void ToSelected()
    {
        textMoney.color = colorSelectedMoney;

        imgBgDisabled.gameObject.SetActive(false);
        imgBgSelected.gameObject.SetActive(true);
        imgBgNormal.gameObject.SetActive(false);
    }

    private void ToNormal()
    {
        textMoney.color = colorNormalMoney;

        imgBgDisabled.gameObject.SetActive(false);
        imgBgSelected.gameObject.SetActive(false);
        imgBgNormal.gameObject.SetActive(true);
    }

    private void ToDisable()
    {
        textMoney.color = colorDisabledMoney;

        imgBgDisabled.gameObject.SetActive(true);
        imgBgSelected.gameObject.SetActive(false);
        imgBgNormal.gameObject.SetActive(false);
    }
}
