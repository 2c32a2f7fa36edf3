/*
 * Passes pointer down, up and click events received here on to target1. Each handler raycasts all
 * UI under the pointer, and only if target1 is among the hits is the same event executed on it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventPermeate : MonoBehaviour, IPointerClickHandler,
    IPointerDownHandler, IPointerUpHandler

{
    [HideInInspector]
    public GameObject target1;

    [HideInInspector]
    public GameObject target2;

    public void OnPointerDown(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerDownHandler);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerUpHandler);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }

    public void PassEvent<T>(
        PointerEventData data,
        ExecuteEvents.EventFunction<T> function)

        where T : IEventSystemHandler


    {
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(
            data,
            results);


        // The loop stops at the first hit that is target1, so the event is executed once; if
        // target1 is not under the pointer, nothing is forwarded.
        for (int i = 0; i < results.Count; i++)
        {

            if (target1 == results[i].gameObject)
            {
                ExecuteEvents.Execute(results[i].gameObject, data, function);
                break;
            }
        }
    }

}
