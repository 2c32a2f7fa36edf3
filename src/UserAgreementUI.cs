/*
 * Shows the user agreement text from the Data/userAgreement resource, with each {gamename}
 * replaced by Constant.GAME_NAME. The close listener is added on enable and removed on disable, so
 * it is never added twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserAgreementUI : MonoBehaviour
{
    public Button closeBtns;
    public RectTransform content;
    public Text infoText;

    void OnEnable()
    {
        closeBtns.onClick.AddListener(() =>
        {
            GameCtrl.Instance.CloseUserAgreementUI();
        });
        infoText.text = Resources.Load<TextAsset>("Data/userAgreement").text.Replace("{gamename}", Constant.GAME_NAME);
    }

    void OnDisable()
    {
        closeBtns.onClick.RemoveAllListeners();
    }
}
