/*
 * Caches references to one record tab's parts when Init runs: its RectTransform, the list content
 * holding the VerticalLayoutGroup, and its ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithdrawRecordPanel : MonoBehaviour
{
    [HideInInspector] public RectTransform rectTransform;
    [HideInInspector] public GameObject listContent;
    [HideInInspector] public ScrollRect scrollRect;
    [HideInInspector] public bool isSimple;

    public void Init()
    {
        rectTransform = transform.GetComponent<RectTransform>();
        listContent = transform.GetComponentInChildren<VerticalLayoutGroup>(true).gameObject;
        scrollRect = transform.GetComponentInChildren<ScrollRect>(true);
        // True only when "My" occurs after the first character of the object name.
        isSimple = name.IndexOf("My") > 0;
    }
}
