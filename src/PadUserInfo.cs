/*
 * Shows the player's profile panel: name, avatar, gold, money and the gold-to-money rate, plus a
 * login button that is visible only while not logged in. On enable it reads the current login
 * state from NativeUtils, then subscribes to EventBus events that push new values as boxed
 * objects. OnDisable removes the same subscriptions and the button listener. Profile data arrives
 * as a JObject, either from NativeUtils or from UPDATE_USER_WX_INFO, and both paths go through
 * SetUserInfo.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PadUserInfo : MonoBehaviour
{
    public Text textUserName;
    public Text textGold;
    public Text textMoney;
    public Text textMoneyDesc;
    public Image imgAvatar;
    public Button btnLoginWx;
    public GameObject objGoldInfo;
    public Sprite spDefaultAvatar;

    private void OnEnable()
    {
        ResetUserInfo();
        EventBus.GetInstance().AddListener(EventDef.UPDATE_USER_WX_INFO, OnUpdateUserWxInfo);
        EventBus.GetInstance().AddListener(EventDef.UPDATE_USER_GOLD, OnUpdateGold);
        EventBus.GetInstance().AddListener(EventDef.UPDATE_USER_MONEY, OnUpdateMoney);
        EventBus.GetInstance().AddListener(EventDef.UPDATE_MONEY_EXCHANGE_RATE, OnUpdateMoneyExchangeRate);
        EventBus.GetInstance().AddListener(EventDef.WX_LOGIN_SUCCESS, OnLoginSuccess);
        EventBus.GetInstance().AddListener(EventDef.WX_LOGIN_FAIL, OnLoginFail);

        btnLoginWx.onClick.AddListener(() =>
        {
            Debug.Log("OnClickedLoginWX");
            GameCtrl.Instance.CloseWithdrawUI();
            GameCtrl.Instance.OpenWXLoadingUI(GameCtrl.Instance.withdrawUI.transform);
        });
    }

    private void OnDisable()
    {
        EventBus.GetInstance().RemoveListener(EventDef.UPDATE_USER_WX_INFO, OnUpdateUserWxInfo);
        EventBus.GetInstance().RemoveListener(EventDef.UPDATE_USER_GOLD, OnUpdateGold);
        EventBus.GetInstance().RemoveListener(EventDef.UPDATE_USER_MONEY, OnUpdateMoney);
        EventBus.GetInstance().RemoveListener(EventDef.UPDATE_MONEY_EXCHANGE_RATE, OnUpdateMoneyExchangeRate);
        EventBus.GetInstance().RemoveListener(EventDef.WX_LOGIN_SUCCESS, OnLoginSuccess);
        EventBus.GetInstance().RemoveListener(EventDef.WX_LOGIN_FAIL, OnLoginFail);
        btnLoginWx.onClick.RemoveAllListeners();
    }

    private void OnUpdateUserWxInfo(object param)
    {
        var jo = (JObject)param;
        SetUserInfo(jo);
    }

    private void OnUpdateMoney(object param)
    {
        // This is a direct unbox, so the event payload must be a boxed float, whereas the gold
        // handler below uses Convert.ToInt32 and accepts any convertible number.
        var money = (float)param;
        textMoney.text = Constant.ToFixedFloor(money, 2) + "元";
    }

    private void OnUpdateGold(object param)
    {
        var gold = Convert.ToInt32(param);
        textGold.text = gold + "金币";
        // Rebuilt right away so the gold row resizes to the new text width, e.g. when going from
        // 99金币 to 1000金币.
        LayoutRebuilder.ForceRebuildLayoutImmediate(objGoldInfo.GetComponent<RectTransform>());
        objGoldInfo.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
    }

    private void OnUpdateMoneyExchangeRate(object param)
    {
        var gold = Convert.ToInt32(param);
        // A payload of 1000 displays as 1000金币=1元.
        textMoneyDesc.text = gold + "金币=1元";
    }

    private void OnLoginSuccess(object param)
    {
        // Re-reads the login state from NativeUtils rather than using the event payload.
        ResetUserInfo();
    }

    private void OnLoginFail(object param)
    {
        GameCtrl.Instance.OpenToastUI("登录失败", "", 3);
    }

    private void ResetUserInfo()
    {
        if (NativeUtils.IsLogin())
        {
            var jo = NativeUtils.GetUserInfo();
            SetUserInfo(jo);
            btnLoginWx.gameObject.SetActive(false);
            textUserName.gameObject.SetActive(true);
        }
        else
        {
            btnLoginWx.gameObject.SetActive(true);
            textUserName.gameObject.SetActive(false);
            imgAvatar.sprite = spDefaultAvatar;
        }
    }


    private void SetUserInfo(JObject jo)
    {
        if (jo == null)
        {
            return;
        }

        // A missing or empty nickname leaves the previous text in place rather than clearing it.
        if (jo["nickname"] != null && jo["nickname"].ToString() != "")
        {
            textUserName.text = jo["nickname"].ToString();
        }

        if (jo["avatar"] != null && jo["avatar"].ToString() != "")
        {
            // The avatar is fetched asynchronously, so the callback checks imgAvatar again in case
            // the component was destroyed before the image arrived; a null sprite leaves whatever
            // is already showing.
            SentManager.GetInstance().LoadImageByURL(jo["avatar"].ToString(), (s) =>
            {
                if (s != null && imgAvatar != null)
                {
                    imgAvatar.sprite = s;
                }
            });
        }
        else
        {
            // With no avatar URL the default sprite is restored, so a previous picture is not
            // kept.
            imgAvatar.sprite = spDefaultAvatar;
        }
    }
}
