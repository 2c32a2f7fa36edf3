/*
 * Fills one turntable record row with its date, reward name and amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurntableRecordItem : MonoBehaviour
{
    public Text textTime;
    public Text textReward;
    public Text textNum;

    public void Init(long time, string reward, int num)
    {
        textTime.text = Constant.Unix2Str(time, "yyyy.M.d");
        textReward.text = reward;
        // A reward whose name contains the character 水 uses the water number format; any other
        // reward shows the plain integer.
        if (reward.IndexOf("水") != -1)
        {
            textNum.text = Constant.WaterNumFormat(num);
        }
        else
        {
            textNum.text = "" + num;    
        }

        // Rebuilding each text's layout at once lets the row's size reflect the new strings in
        // this frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(textTime.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(textReward.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(textNum.GetComponent<RectTransform>());
    }
}
