/*
 * Forwards the end of a drag on a record scroll view to WithdrawalsRecordUI, tagged with the
 * parent object's name captured in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WithdrawalsRecordPanelScrollView : MonoBehaviour, IEndDragHandler
{
    [HideInInspector] public string panelName;

    private void Start()
    {
        panelName = transform.parent.name;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        WithdrawalsRecordUI.GetInstance().OnScrollViewEndDrag(panelName);
    }
}
