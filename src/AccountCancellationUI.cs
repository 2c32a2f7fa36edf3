/*
 * Panel with two close buttons that hide its own GameObject and a third that asks the native layer
 * to remove the account. For a logged-in user, a loading panel opens under this transform when the
 * removal callback arrives. A guest only gets a three-second toast.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AccountCancellationUI : MonoBehaviour
{
    public Button closeBtn;
    public Button closeBigBtn;
    public Button accountCancellationBtn;

    void Start()
    {
        closeBtn.onClick.AddListener(() =>
        {
            transform.gameObject.SetActive(false);
        });
        closeBigBtn.onClick.AddListener(() => 
        { 
            transform.gameObject.SetActive(false);
        });

        accountCancellationBtn.onClick.AddListener(() =>
        {
            AccountCancellation();
        });
    }

    void AccountCancellation()
    {
       
        Debug.Log("-------------------AccountCancellation");

        if (NativeUtils.IsLogin())
        {
            NativeUtils.RemoveAccount((res) => {

                GameCtrl.Instance.OpenWXLoadingUI(transform);
            }, null);
        }
        else
        {

            GameCtrl.Instance.OpenToastUI("游客，不能注销账号", "", 3f);
        }

    }
}
