/*
 * An older how-to-play dialog. On each enable it loads text from the Data/howToPlay resource,
 * replaces {space} with a non-breaking space and {apple_sun} with 1000, and keeps its close
 * listener registered only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayUIOld : MonoBehaviour
{
    public Text textContent;
    public Button btnClose;
    public ScrollRect scrollView;
    private void OnEnable()
    {
        btnClose.onClick.AddListener(OnClickedBtnClose);
        textContent.text = Resources.Load<TextAsset>("Data/howToPlay").text.Replace("{space}", "\u00A0")
            .Replace("{apple_sun}", "1000");
    }

  

    private void OnDisable()
    {
        btnClose.onClick.RemoveListener(OnClickedBtnClose);
    }

    private void OnClickedBtnClose()
    {
        GameCtrl.Instance.CloseHowToPlayUI();
    }
}
