/*
 * One row of the withdrawal history. Init writes the formatted time, the amount passed through
 * ToFixedFloor with 2 digits plus a currency suffix, and the status text. It tints all three texts
 * by status, then asks each text's ContentSizeFitter to resize its width to the new text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashRecordItem : MonoBehaviour
{
    public Text textRecordTime;
    public Text textRecordNum;
    public Text textRecordStatus;

    public Color colorNormalText;
    public Color colorRedText;

    public void Init(PayHistoryS2C itemData)
    {
        textRecordTime.text = Constant.Unix2Str(itemData.time,"MM/dd HH:mm:ss");
        textRecordNum.text = Constant.ToFixedFloor(itemData.amount , 2) + "元";
        textRecordStatus.text = itemData.desc;

        Color color = GetTextColor(itemData.status);
        textRecordTime.color = color;
        textRecordNum.color = color;
        textRecordStatus.color = color;

        textRecordTime.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        textRecordNum.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        textRecordStatus.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
    }
    
    private Color GetTextColor(int status)
    {
        // Statuses 1, 2 and 3 use the normal color; any other value, including 0 and negatives,
        // uses the red color.
        switch(status)
        {
            case 1:
            case 2:
            case 3:
                return colorNormalText;
            default:
                return colorRedText;
        }
    }
}
