/*
 * Fills one invite-record row with a month-day date from a Unix time, a name, a gold amount and a
 * level tag at its native size. It then rebuilds the name and info layouts so the row fits the new
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteRecordItem : MonoBehaviour
{
    public Text textDate;
    public Text textName;
    public Text textGold;
    public Image imgLevel;
    public GameObject objInfo;

    public void Init(long unixTime, string name, Sprite spTag, int gold)
    {
        textDate.text = Constant.Unix2Str(unixTime, "MM月dd日");
        textName.text = name;
        textGold.text = $"{gold}";
        imgLevel.sprite = spTag;
        imgLevel.SetNativeSize();

        LayoutRebuilder.ForceRebuildLayoutImmediate(textName.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(objInfo.GetComponent<RectTransform>());
        objInfo.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
    }
}
