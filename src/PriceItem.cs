/*
 * Only holds references to one price entry's two backgrounds and its price and time labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceItem : MonoBehaviour
{
    public Image bg1;
    public Image bg2;
    public Text pricelText;
    public Text timeText;
}
