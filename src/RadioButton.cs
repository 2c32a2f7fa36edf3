/*
 * Selectable option that reports its index through clickListener when clicked and shows a frame
 * while selected. SetIndex sets the index it reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadioButton : MonoBehaviour
{
    public GameObject objFrame;
    public Button btn;

    private int _idx;
    public System.Action<int> clickListener;

    private void Start()
    {
        btn.onClick.AddListener(() => clickListener?.Invoke(_idx));
    }

    public void SetIndex(int i)
    {
        _idx = i;
    }

    public void SetSelected(bool selected)
    {
        objFrame.SetActive(selected);
    }
}
