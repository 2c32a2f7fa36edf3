/*
 * Shows an icon and a number. The setters may run before Start, so the values are kept in fields
 * and applied again in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarIconAndNum : MonoBehaviour
{
    public Image imgIcon;
    public Text textNum;
    public Sprite spIcon;
    private string _text = "";

    public void SetIcon(Sprite icon)
    {
        spIcon = icon;
        imgIcon.sprite = spIcon;
        imgIcon.SetNativeSize();
    }

    public void SetText(string text)
    {
        _text = text;
        textNum.text = text;
    }

    void Start()
    {
        imgIcon.sprite = spIcon;
        imgIcon.SetNativeSize();
        textNum.text = _text;
    }
    
}
