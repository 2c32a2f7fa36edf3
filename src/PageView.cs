/*
 * Moves a horizontal ScrollRect to a page, counting one page per content child, and reports the
 * clamped page index through OnPageChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按页滑动的 ScrollRect
/// </summary>
public class PageView : MonoBehaviour
{
    public Action<int> OnPageChanged;

    public void PageTo(int index)
    {
        var scrollRect = GetComponent<ScrollRect>();
        int count = scrollRect.content.childCount;
        index = Mathf.Clamp(index, 0, Math.Max(count - 1, 0));
        // With 5 children, page 2 gives 2 / 4 = 0.5, and page 9 is clamped to 4, which gives 1.
        scrollRect.horizontalNormalizedPosition = count > 1 ? (float)index / (count - 1) : 0;
        OnPageChanged?.Invoke(index);
    }
}
