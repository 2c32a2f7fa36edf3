/*
 * Withdrawal window shell. On enable it hooks the close button to GameCtrl's withdraw close, shows
 * and hooks the settings button, then shows the coupon content and hides the normal one. OnDisable
 * removes all button listeners so a later enable does not stack duplicate handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashUI : MonoBehaviour
{
    public Button btnClose;
    
    public Button btnSettings;

    public GameObject objCashNormal;
    public GameObject objCashCoupon;
    
    private void OpenCashNormal()
    {
        objCashCoupon.gameObject.SetActive(false);
        objCashNormal.gameObject.SetActive(true);
    }
    
    private void OpenCashCoupon()
    {
        objCashNormal.gameObject.SetActive(false);
        objCashCoupon.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        btnClose.onClick.AddListener(() =>
        {
            GameCtrl.Instance.CloseWithdrawUI();
        });

        btnSettings.gameObject.SetActive(true);
        btnSettings.onClick.AddListener(() =>
        {
            GameCtrl.Instance.OpenSettingUI();
        });

        OpenCashCoupon();
    }

    private void OnDisable()
    {
        btnClose.onClick.RemoveAllListeners();
        btnSettings.onClick.RemoveAllListeners();
    }
}
