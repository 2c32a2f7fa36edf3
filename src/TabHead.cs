/*
 * Manages a row of child tab buttons: it gives each button its index and routes clicks back here.
 * On a change it restyles all buttons so only the chosen one looks selected. changeListener can
 * veto a change by returning false; with no listener, every change goes through.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabHead : MonoBehaviour
{
    public Sprite spBgNormal;
    public Sprite spBgSelected;
    public Color textColorNormal;
    public Color textColorSelected;

    [HideInInspector]
    public System.Func<int, bool> changeListener;

    /// <summary>
    /// -1 means no tab is chosen yet, so the first selection of 0 is never skipped as a repeat.
    /// </summary>
    private int _crtIdx = -1;
    private TabHeadButton[] _tabHeadButtons;

    private void Start()
    {
        _tabHeadButtons = transform.GetComponentsInChildren<TabHeadButton>();
        for (int i = 0; i < _tabHeadButtons.Length; ++i)
        {
            var btn = _tabHeadButtons[i];
            btn.SetIndex(i);
            btn.clickListener = OnClickedHeadButton;

            // This runs on each loop pass, but once index 0 is accepted, later passes return early
            // because it is already current. If the listener refuses 0, each pass asks again.
            OnClickedHeadButton(0);
        }
    }

    private void OnClickedHeadButton(int idx)
    {
        if (idx == _crtIdx)
        {
            return;
        }
        if (!(changeListener == null || changeListener(idx)))
        {
            return;
        }

        _crtIdx = idx;

        for (int i = 0; i < _tabHeadButtons.Length; ++i)
        {
            var btn = _tabHeadButtons[i];
            if (idx == i)
            {
                btn.SetSelected(true);
                btn.SetBackground(spBgSelected);
                btn.SetTextColor(textColorSelected);
            }
            else
            {
                btn.SetSelected(false);
                btn.SetBackground(spBgNormal);
                btn.SetTextColor(textColorNormal);
            }
        }
    }
}
