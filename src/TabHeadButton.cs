/*
 * A tab button that sends its index to clickListener when clicked. At TabHead's request it swaps
 * its title sprite and background sprite and recolours its count text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabHeadButton : MonoBehaviour
{
    public Image imgTitle;
    public Text textNum;
    public Sprite spTitleNormal;
    public Sprite spTitleSelected;

    private int _idx;
    [HideInInspector]
    public System.Action<int> clickListener;

    private void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(() => clickListener?.Invoke(_idx));
    }

    public void SetIndex(int i)
    {
        _idx = i;
    }

    public void SetSelected(bool selected)
    {
        imgTitle.sprite = selected ? spTitleSelected : spTitleNormal;
        // Resizes the title image so each title sprite shows at its own pixel size.
        imgTitle.SetNativeSize();
    }

    public void SetBackground(Sprite sp)
    {
        transform.GetComponent<Image>().sprite = sp;
    }

    public void SetTextColor(Color color)
    {
        textNum.color = color;
    }
}
