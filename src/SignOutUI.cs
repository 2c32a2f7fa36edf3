/*
 * A confirmation dialog for logging out. OK calls NativeUtils.LogOut: on success it reloads the
 * whole game through GameMain, and on failure it shows a toast that includes the error. Cancel and
 * close both just close the dialog through GameCtrl.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;

public class SignOutUI : MonoBehaviour
{
    public Button okBtn;
    public Button cancelBtn;
    public Button closeBtn;

    public void Init(JObject data)
    {
    }

    void Start()
    {
        okBtn.onClick.AddListener(OnClickOkBtn);
        cancelBtn.onClick.AddListener(OnClickCancelBtn);
        closeBtn.onClick.AddListener(OnClickCloseBtn);
    }
    private void OnClickOkBtn()
    {
        NativeUtils.LogOut((jo) =>
        {
            Debug.Log($"----------------------LogOut success ");

            GameMain.Instance.ReloadGame();
        }, (error) =>
        {
            Debug.Log($"----------------------LogOut fail ");
            GameCtrl.Instance.OpenToastUI("退出游戏失败" + error, "", 3);
        });
        // Reported on every OK click, whether the logout later succeeds or fails.
        NativeUtils.ReportAppLog(TDConfig.CONF.click_tuichudengluqueding.ToString(), null);
    }

    private void OnClickCancelBtn()
    {
        GameCtrl.Instance.CloseSignoutUI();
    }

    private void OnClickCloseBtn()
    {
        GameCtrl.Instance.CloseSignoutUI();

    }
}
