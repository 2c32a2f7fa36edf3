/*
 * Sets the count label beside a title, then waits for the frame to end and forces the label and
 * then its title container to resize around the new text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrendsLevelButton : MonoBehaviour
{
    public Text textNum;
    public GameObject objTitle;

    public void SetNum(int num)
    {
        textNum.text = $" ({num:D}人)";
        StartCoroutine(RelayoutTitle());
    }

    IEnumerator RelayoutTitle()
    {
        // Waiting for the end of the frame lets the new text be measured before the rebuild. The
        // label is rebuilt before the title so the title uses the label's new width.
        yield return new WaitForEndOfFrame();
        LayoutRebuilder.ForceRebuildLayoutImmediate(textNum.GetComponent<RectTransform>());
        textNum.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        LayoutRebuilder.ForceRebuildLayoutImmediate(objTitle.GetComponent<RectTransform>());
        objTitle.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
    }
}
