/*
 * Checkbox whose state is kept in PlayerPrefs under a key built from the group's and its own
 * GameObject names. Setting IsOn saves the value and shows or hides the tick. It then tells
 * MyToggleGroup either to turn the others off or, when none is left on, to switch another one on.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class MyToggle : MonoBehaviour
{
    #region
	public MyToggleGroup toggleGroup;

	public Button btn;

	private bool isOn;
	public Image tickImage;

	#endregion

    /// <summary>
    /// Keyed by the group and toggle names, which stay the same from one session to the next.
    /// </summary>
    public string GetKey()
    {
        return toggleGroup.name + "/" + gameObject.name + "Toggle";
    }

    public bool IsOn
    {
        get
        {
            // Reads the saved value. While nothing is saved, the default is the opposite of the
            // cached field; that field starts false, so an unsaved toggle first reads as on.
            isOn = Constant.IntToBool( PlayerPrefs.GetInt(GetKey(), Constant.BoolToInt(!isOn)) );
            return isOn;
        }
        set
        {
            PlayerPrefs.SetInt(GetKey(), Constant.BoolToInt(value));
            isOn = value;
            if (isOn)
            {
                toggleGroup.SelectToggle(this);
                tickImage.gameObject.SetActive(true);
            }
            else
            {
                toggleGroup.CancelToggle(this);
                tickImage.gameObject.SetActive(false);
            }
          
        }
    }

    void Start()
    {
        // Reading and then writing back saves the current state at startup and brings the tick
        // image and the group in line with it.
        IsOn = IsOn;
    }
}
