/*
 * Loads the privacy policy text asset when shown, replaces its {gamename} marker with the game
 * name and displays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyUI : MonoBehaviour
{
    public Button closeBtns;
    public RectTransform content;
    public Text infoText;
    void OnEnable()
    {
        closeBtns.onClick.AddListener(() =>
        {
            GameCtrl.Instance.ClosePrivacyPolicyUI();
        });

        var textData = Resources.Load<TextAsset>("Data/privacyPolicy").text;

        textData = textData.Replace("{gamename}", Constant.GAME_NAME);

        infoText.text = textData;
    }

    void OnDisable()
    {
        // Removing listeners here keeps repeated enables from stacking close handlers.
        closeBtns.onClick.RemoveAllListeners();
    }
}
