/*
 * Runs a rolling feed of other players' pay and reward notices. Init stores the instance and
 * requests page 1 of SELL_NOTICE. The reply, minus the current user's own records, starts a chain:
 * each notice shows as a top toast, and after a delay the next follows. Running out of items or
 * count triggers a fresh request. Every wait is a LeanTween delayed call on this gameObject, so
 * StopAllSellNotices cancels the whole chain.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class SellNoticeManager : MonoBehaviour
{
    public class SellNoticeConfig
    {
        public string pos;
        public float time;
        public int minCount;
        public int maxCount;
    }

    static SellNoticeManager instance;

    public static SellNoticeManager Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public SellNoticeItem[] sellNoticeData;

    public SellNoticeConfig sellNoticeConfig;

    public void Init()
    {
        Instance = this;
        LoadSellNoticeData();
    }

    private void LoadSellNoticeData()
    {
        NetUtils.Instance.PostRequest<SellNoticeC2S, SellNoticeItem[]>(Constant.SELL_NOTICE, new SellNoticeC2S { page = 1 }, (NetMessageS2C<SellNoticeItem[]> res) =>
        {
            SetData(res.data);
            StartShowSellNotices(sellNoticeData.Length);
        }, (string error) =>
        {
            // 取失败时隔一段时间再取
            LeanTween.delayedCall(gameObject, 5, LoadSellNoticeData);
        });
    }

    private void SetData(SellNoticeItem[] items)
    {
        string myUid = NativeUtils.GetUID();
        List<SellNoticeItem> list = new List<SellNoticeItem>(items);
        sellNoticeData = list.FindAll((SellNoticeItem a) =>
        {
            // Drops records whose uid, as a string, equals NativeUtils.GetUID().
            return !a.uid.ToString().Equals(myUid);
        }).ToArray();
    }

    public void StartShowSellNotices(int showCount)
    {
        // Cancelling first keeps two chains from running at once.
        StopAllSellNotices();
        ShowSellNotices(showCount, sellNoticeData, 0, 5);
    }

    public void StopAllSellNotices()
    {
        LeanTween.cancel(gameObject);
        GameCtrl.Instance.laseTopToast?.ClearOnComplete();
    }

    public void ShowSellNotices(int showCount, SellNoticeItem[] items, int index, float intervalTime)
    {
        // 没有其他玩家的记录时，隔一段时间再取
        if (items == null || items.Length == 0)
        {
            LeanTween.delayedCall(gameObject, intervalTime, LoadSellNoticeData);
            return;
        }
        // End of the chain: past the last item, or showCount used up. Example: 3 items with
        // showCount 3 show indexes 0, 1 and 2, then index 3 triggers a new fetch with no delay.
        if (index >= items.Length || showCount == 0)
        {
            LoadSellNoticeData();
            return;
        }

        string showStr = "";
        SellNoticeItem item = items[index];
        // Names arrive URL-escaped and are decoded as UTF-8 before Constant.NameFormat.
        string name = UnityWebRequest.UnEscapeURL(item.name.ToString() ?? "", Encoding.UTF8);

        name = Constant.NameFormat(name);

        // Only "pay" uses the amount template. Every other mode counts as a reward and is passed
        // to GetAppleName.
        switch (item.mode)
        {
            case "pay":
                showStr = StrConfig.OTHER_USER_PAY_STR
                .Replace("{name}", name).Replace("{amount}", item.amount + "");
                break;
            default:
                showStr = StrConfig.OTHER_USER_REWARD_STR
                .Replace("{name}", name).Replace("{apple_count}", item.count + "").Replace("{gold}", item.gold + "").Replace("{apple_name}", Constant.GetAppleName(item.mode));
                break;
        }

        GameCtrl.Instance.OpenTopToastUI(showStr, item.avatar, 3f, () =>
        {
            // The next notice is scheduled only from the toast's completion callback, so each step
            // waits for the toast and then intervalTime.
            if (gameObject != null)
            {
                LeanTween.delayedCall(gameObject, intervalTime, () =>
                {
                    showCount--;
                    index++;
                    ShowSellNotices(showCount, items, index, intervalTime);
                });
            }
        });
    }
}
