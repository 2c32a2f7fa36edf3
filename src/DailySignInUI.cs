/*
 * Daily sign-in panel. Server sign-in info fills a status line and one SignInItem per child. The
 * sign-in button plays a rewarded ad, then posts the day and the remaining ad count. GetDate picks
 * the current day both for the highlight and for the request. When the server reports no ads left,
 * the reward is listed in a completion panel and this panel refreshes after that one finishes.
 * Otherwise the panel refreshes at once, with a toast naming the videos still needed.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailySignInUI : MonoBehaviour
{

    public Text infoText;
    public Button signInBtn;
    public Button closeBtn;
    public GameObject signInItemGroup;

    private DailySigninInfoS2C _uiParams;

    public void Init(DailySigninInfoS2C m_uiParams)
    {
        _uiParams = m_uiParams;

        // A positive remaining ad count means today's sign-in is still open. Zero or less shows
        // the done message.
        if (_uiParams.remainder_ad_count > 0)
        {
            infoText.text = "观看<color=#ffe571>" + _uiParams.remainder_ad_count + "</color>次广告即可完成今日签到";
        }
        else
        {

            infoText.text = "今日已签到";
        }
        int date = GetDate(_uiParams);
        Debug.Log("------------------------- GetDate " + date);
        // Each child gets the sign_list entry at the same index, so sign_list needs at least as
        // many entries as the group has children. An item counts as today only while ads remain,
        // so after the last ad no item is highlighted.
        for (int i = 0; i < signInItemGroup.transform.childCount; i++)
        {
            signInItemGroup.transform.GetChild(i).GetComponent<SignInItem>().Init(new SignInItem.UIParams()
            {
                signItem = _uiParams.sign_list[i],
                isToday = date == _uiParams.sign_list[i].day && m_uiParams.remainder_ad_count != 0,
            });
        }
    }

    /// <summary>
    /// While ads remain, returns the day of the first unsigned entry. With none remaining, that
    /// day's ads are done, so it steps back one entry, clamped at index 0. Example: statuses true,
    /// true, false with 2 ads left give day 3; with 0 left they give day 2. If every entry is
    /// signed it returns 7.
    /// </summary>
    public static int GetDate(DailySigninInfoS2C uiP)
    {

        for (int i = 0; i < uiP.sign_list.Length; i++)
        {
            if (
                uiP.sign_list[i].status == false
                )
            {
                if (uiP.remainder_ad_count > 0)
                {
                    return uiP.sign_list[i].day;
                }
                else
                {
                    // 第一天未签且没有广告次数时，仍是第一天
                    return uiP.sign_list[System.Math.Max(i - 1, 0)].day;
                }
            }
        }

        return 7;
    }



    public enum SIGN_STATUS
    {
        SignIn,
        NoSignIn,
    }

    /// <summary>
    /// After the rewarded ad, posts the current day with the remaining count lowered by one, to
    /// account for the view just watched. The ad callback's ecpm and platform values are copied
    /// into the request. An ad error does nothing.
    /// </summary>
    private void OnClickSignInBtn()
    {
        NativeUtils.ShowRewardAd(new RewardAdData()
        {
            pos = "daily signin",
            ui_type = "ad",
        }, (adData) =>
        {
            int date = GetDate(_uiParams);
            Debug.Log("--------------------------- GetDate  " + date);
            var req = new DailySigninC2S
            {
                day = date,
                remainder_adCount = _uiParams.remainder_ad_count - 1,
            };
            if (req != null)
            {
                req = SentManager.AddEcpmsData<DailySigninC2S>(req, adData);

            }
            BaseSingleton<NetUtils>.Instance.PostRequest<DailySigninC2S, DailySigninS2C>(Constant.DAILY_SIGNIN, req,
                (res) =>
           {
               // Zero remaining after this view completes the day. Gold and coupon amounts above
               // zero each become a row in the completion panel, and this panel refreshes only
               // when that panel completes.
               if (res.data.remainder_ad_count == 0)
               {
                   var reward = res.data.reward;
                   var rewardItemAry = new List<ReceiveCompleteUI.UIParams.RewardItem>();
                   if (reward.gold > 0)
                   {
                       rewardItemAry.Add(new ReceiveCompleteUI.UIParams.RewardItem()
                       {
                           rewardType = Constant.RewardKey.gold,
                           rewardNum = res.data.reward.gold,
                           upTaskS2C = res.data.reward,
                       });
                   }
                   if (reward.coupon > 0)
                   {
                       rewardItemAry.Add(new ReceiveCompleteUI.UIParams.RewardItem()
                       {
                           rewardType = Constant.RewardKey.coupon,
                           rewardNum = reward.coupon,
                       });
                   }

                   GameCtrl.Instance.OpenReceiveCompleteUI(new ReceiveCompleteUI.UIParams()
                   {
                       rewardItems = rewardItemAry.ToArray(),
                       onComplete = () =>
                       {
                           RewardComplete(res.data);

                           NativeUtils.ShowPopEcpmTask();
                       },

                   });
               }
               else
           {
                   // Otherwise the panel refreshes at once, with a toast when more videos are
                   // still needed.
                   if (res.data.remainder_ad_count > 0)
                   {
                       GameCtrl.Instance.OpenToastUI("再观看" + res.data.remainder_ad_count + "个视频即可完成签到", "", 3f);
                   }
                   RewardComplete(res.data);
               }
               // The interstitial check runs after either branch, but only when the request
               // succeeded.
               GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.dailySignIn_reward, null);
           }
            , (error) =>
            {
                GameCtrl.Instance.OpenToastUI(error, "", 3f);
            });

        }, (err) =>
        {

        });
    }

    /// <summary>
    /// Rebuilds the panel from the response converted to sign-in info, then refreshes the tree UI
    /// with the returned user info.
    /// </summary>
    private void RewardComplete(DailySigninS2C data)
    {
        Init(data.ToDailySigninInfoS2C());
        GameMain.Instance.RefreshTreeUI(data.user_info);
    }

    private void OnClickCloseBtn()
    {
        GameCtrl.Instance.CloseDailySignInUI();
    }

    /// <summary>
    /// Listeners are added on enable and all removed on disable, so reopening the panel does not
    /// stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        signInBtn.onClick.AddListener(OnClickSignInBtn);
        closeBtn.onClick.AddListener(OnClickCloseBtn);
    }

    private void OnDisable()
    {
        signInBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Uses the given data when the caller has it. Otherwise it fetches sign-in info, initializes
    /// on success and toasts the error on failure.
    /// </summary>
    public void LoadUIData(DailySigninInfoS2C uiData = null)
    {
        if (uiData != null)
        {
            Init(uiData);
        }
        else
        {
            BaseSingleton<NetUtils>.Instance.PostRequest<DailySigninInfoC2S, DailySigninInfoS2C>(Constant.DAILY_SIGNIN_INFO, new DailySigninInfoC2S
            {
            }, (res) =>
            {
                Init(res.data);
            }, (error) =>
            {
                GameCtrl.Instance.OpenToastUI(error, "", 3f);
            });

        }

    }

}
