/*
 * Shows one day of the sign-in list: coupon and gold amounts, each hidden unless positive, a day
 * label, a signed mark and a today mark. The background sprite depends on the today flag. Days 1
 * to 6 use the sprite's native size, while day 7 tiles it at a fixed larger size.
 */
using UnityEngine;
using UnityEngine.UI;


public class SignInItem : MonoBehaviour
{
    public Text payTicketText;
    public Text goldText;
    public Text dateText;
    public Image bgImage;
    public Image signInImage;
    public Image todayImage;

    public Sprite[] bgImageSA;

    private UIParams _uIParams;
    public void Init(UIParams m_uiParams)
    {
        _uIParams = m_uiParams;

        // Concatenating with an empty string turns the numbers into text.
        payTicketText.text = "" + _uIParams.signItem.coupon;
        goldText.text = "" + _uIParams.signItem.gold;
        dateText.text = "第" + _uIParams.signItem.day + "天";
        payTicketText.gameObject.SetActive(_uIParams.signItem.coupon > 0);
        goldText.gameObject.SetActive(_uIParams.signItem.gold > 0);
        signInImage.gameObject.SetActive(_uIParams.signItem.status);
        todayImage.gameObject.SetActive(m_uiParams.isToday);

        // A day outside 1 to 7 matches no case and keeps whatever background the item already had.
        switch (_uIParams.signItem.day)
        {

            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:

                InitOneToSixBgImage(m_uiParams.isToday);
                break;
            case 7:
                InitSevenBgImage(m_uiParams.isToday);
                break;
        }
    }

    void InitOneToSixBgImage(bool _isToday)
    {
        // The today flag, turned into an int by Constant.BoolToInt, indexes bgImageSA. So the
        // array needs an entry at both possible results.
        bgImage.sprite = bgImageSA[Constant.BoolToInt(
           _isToday
            )];
        bgImage.type = Image.Type.Simple;
        bgImage.SetNativeSize();
    }

    void InitSevenBgImage(bool _isToday)
    {
        bgImage.sprite = bgImageSA[Constant.BoolToInt(_isToday)];
        bgImage.type = Image.Type.Tiled;
        var size = bgImage.rectTransform.sizeDelta;

        // Today's day-7 card is drawn larger: 900 by 314 instead of 860 by 276.
        if (_isToday)
        {
            size.x = 900;
            size.y = 314;
        }
        else
        {
            size.x = 860;
            size.y = 276;
        }

        bgImage.rectTransform.sizeDelta = size;
    }

    public class UIParams
    {
        public DailySigninInfoS2C.SignItem signItem;
        public bool isToday;
    }


}
