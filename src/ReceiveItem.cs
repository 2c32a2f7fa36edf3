/*
 * Holds the count text and the icon of one reward slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceiveItem : MonoBehaviour
{
	public Text textNum;
	public Image imgIcon;

}
