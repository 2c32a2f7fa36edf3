/*
 * Runs the settings panel: an audio toggle whose sprite follows GameMain.Instance.IsAudio, and
 * buttons that open the agreement, privacy, account-cancellation, about and sign-out screens
 * through GameCtrl. Init sets the audio sprite from the flag it is given, and shows the sign-out
 * and cancellation buttons only when NativeUtils reports a login. Start adds the click handlers
 * and sets the sprite again from GameMain's current flag.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class SettingUI : MonoBehaviour
{
    public Image audioSettingBtnImage;
    public Button closeBtns;
    public Button audioSettingBtn;
    public Button userAgreementBtn;
    public Button privacyPolicyBtn;
    public Button accountCancellationBtn;
    public Button aboutBtn;
    public Button signoutBtn;
    public Text versionText;
    /// <summary>
    /// Indexed by Constant.BoolToInt of the audio flag, so it needs one sprite for each of the two
    /// states.
    /// </summary>
    public Sprite[] btnSA;

    public class UIParams
    {
        public bool isAudio;
        public string version;
    }
    public void Init(UIParams _p)
    {
        InitAudioSettingBtn(_p.isAudio);

        if (NativeUtils.IsLogin())
        {
            ShowSignoutAndAccountCancellationBtn();
        }
        else
        {
            HideSignoutAndAccountCancellationBtn();
        }
    }
    /// <summary>
    /// Only changes the sprite shown; the toggle methods below set GameMain.Instance.IsAudio first
    /// and then pass the new value here.
    /// </summary>
    private void InitAudioSettingBtn(bool isOpen)
    {
        audioSettingBtnImage.sprite = btnSA[Constant.BoolToInt(isOpen)];
    }

    public void OnClickAudioSettingBtn()
    {
        GameMain.Instance.IsAudio = !GameMain.Instance.IsAudio;
        InitAudioSettingBtn(GameMain.Instance.IsAudio);
    }

    public void OpenAudioSettingBtn()
    {
        GameMain.Instance.IsAudio = true;
        InitAudioSettingBtn(GameMain.Instance.IsAudio);
    }
    public void CloseAudioSettingBtn()
    {
        GameMain.Instance.IsAudio = false;
        InitAudioSettingBtn(GameMain.Instance.IsAudio);
    }
    private void Start()
    {
        InitAudioSettingBtn(GameMain.Instance.IsAudio);

        // Listeners are added in Start, which Unity runs once per component, so each button gets a
        // single handler.
        audioSettingBtn.onClick.AddListener(OnClickAudioSettingBtn);

        closeBtns.onClick.AddListener(() =>
        {
            GameCtrl.Instance.CloseSettingUI();
        });

        userAgreementBtn.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenUserAgreementUI();
        });
        privacyPolicyBtn.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenPrivacyPolicyUI();
        });

        accountCancellationBtn.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenAccountCancellationUI();
        });
        aboutBtn.onClick.AddListener(() =>
        {
            AboutGame();
        });
        signoutBtn.onClick.AddListener(() =>
        {
            Signout();
            NativeUtils.ReportAppLog(TDConfig.CONF.click_tuichudenglu.ToString(), null);
        });
    }
    /// <summary>
    /// Unlike HideSignoutAndAccountCancellationBtn, this also hides the about button; a later Init
    /// call can show the sign-out pair again if the user is logged in.
    /// </summary>
    public void InitApproveUI()
    {
        aboutBtn.gameObject.SetActive(false);
        accountCancellationBtn.gameObject.SetActive(false);
        signoutBtn.gameObject.SetActive(false);

    }

    public void ShowSignoutAndAccountCancellationBtn()
    {
        accountCancellationBtn.gameObject.SetActive(true);
        signoutBtn.gameObject.SetActive(true);
    }
    public void HideSignoutAndAccountCancellationBtn()
    {
        accountCancellationBtn.gameObject.SetActive(false);
        signoutBtn.gameObject.SetActive(false);

    }
    /// <summary>
    /// Opens the how-to-play screen in its Normal state with the apple from GameMain.GetApple(21),
    /// then closes the withdraw and settings panels.
    /// </summary>
    private void AboutGame()
    {
        GameCtrl.Instance.OpenHowToPlayUI(new HowToPlayUI.UIParams()
        {
            UI_STATE = HowToPlayUI.UIState.Normal,
            apple = GameMain.Instance.GetApple(21)
        });
        GameCtrl.Instance.CloseWithdrawUI();
        GameCtrl.Instance.CloseSettingUI();
    }
    /// <summary>
    /// Guests get a three-second toast instead of the sign-out dialog.
    /// </summary>
    private void Signout()
    {
        if (NativeUtils.IsLogin())
        {
            GameCtrl.Instance.OpenSignoutUI();
        }
        else
        {
            GameCtrl.Instance.OpenToastUI("游客，不能退出登录。", "", 3);
        }
    }
}
