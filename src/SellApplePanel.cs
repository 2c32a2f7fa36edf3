/*
 * Keeps a sell quantity for one apple type and shows it together with the gold that quantity would
 * earn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellApplePanel : MonoBehaviour
{
    private int sellNum;


    public Apple.AppleType appleType;
    public Text sellNumText;
    public Button subBtn;
    public Button addBtn;
    public Text priceText;
    public int SellNum => sellNum;
    public void SetSellNum(int value,int hasAppleNum)
    {
        // Values below 1 are ignored. Values above the owned count show a toast and are ignored,
        // except 1, which is accepted even with none owned.
        if (value < 1) return;
        if (value > hasAppleNum&&value!=1)
        {
            GameCtrl.Instance.OpenToastUI($"当前{ Constant.GetAppleName(appleType)}不足{value}个！","",3.0f);
            return;
        }
        sellNum = value;
        sellNumText.text = $"{sellNum}";
        InitApplePrice(appleType);
    }

    public void InitApplePrice(Apple.AppleType _appleType)
    {
        int goldOnce = GameMain.Instance.GetGameData().GetFruitConfig(_appleType).sell_gold;
        // Gold is the per-apple sell price times the quantity, so 20 per apple and 3 apples shows
        // 60.
        priceText.text = "可获得<color=#ff4343><size=54>{price}</size></color>".Replace("{price}", (goldOnce*sellNum).ToString());
    }

}
