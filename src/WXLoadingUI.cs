/*
 * Each time the object is enabled it asks NativeUtils for a WeChat login, and either login event
 * then calls GameCtrl.Instance.CloseWXLoadingUI.
 */
using UnityEngine;

/// <summary>
/// 微信登录等待界面：显示时请求微信登录，登录成功或失败后关闭
/// </summary>
public class WXLoadingUI : MonoBehaviour
{
    void Awake()
    {
        // The listeners are added once in Awake rather than in OnEnable, so enabling the object
        // again does not add them a second time.
        EventBus.GetInstance().AddListener(EventDef.WX_LOGIN_SUCCESS, OnLoginEnd);
        EventBus.GetInstance().AddListener(EventDef.WX_LOGIN_FAIL, OnLoginEnd);
    }

    void OnEnable()
    {
        NativeUtils.SendLoginWX();
    }

    private void OnLoginEnd(object param)
    {
        GameCtrl.Instance.CloseWXLoadingUI();
    }
}
