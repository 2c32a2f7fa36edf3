/*
 * Holds Inspector-set references to one exchange entry's name, slider, value text, icon and
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeItem : MonoBehaviour
{
    public Text textName;
    public Slider progressBar;
    public Text progressValue;
    public Image imgIcon;
    public Button btnExchange;
}
