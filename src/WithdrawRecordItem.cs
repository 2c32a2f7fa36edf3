/*
 * Fills one row of the record list in one of two layouts chosen by RecordStatus. Withdraw rows
 * show time, amount and a status text, all coloured by the status code. Reward rows show time, a
 * shortened item name and the gold and coupon gains. The two layouts toggle the status text and
 * the gold and coupon texts in opposite ways, so the same row object can be re-initialised in
 * either mode as WithdrawalsRecordUI reuses rows.
 */
using UnityEngine;
using UnityEngine.UI;
// ReSharper disable IdentifierTypo

public class WithdrawRecordItem : MonoBehaviour
{
    public Text textRecordTime;
    public Text textRecordNum;
    public Text textRecordStatus;
    public Text textRewardName;
    public Text textRewardGold;
    public Text textRewardCoupon;
    public Color colorNormalText;
    public Color colorRedText;
    public Color colorGreenText;

    public void Init(
        PayHistoryS2C itemData,
        WithdrawalsRecordUI.RecordStatus recordStatus)
    {
        switch (recordStatus)
        {
            case WithdrawalsRecordUI.RecordStatus.WITHDRAW:
                InitWithdrawItem(itemData);
                break;
            case WithdrawalsRecordUI.RecordStatus.REWARD:
                InitRewardItem(itemData);
                break;
        }
    }

    public void InitRewardItem(PayHistoryS2C itemData)
    {
        textRecordTime.text = Constant.Unix2Str(itemData.time, "MM/dd HH:mm:ss");
        var itemName = itemData.name;
        // Names longer than 10 characters keep their first 9 characters followed by "...", so a
        // 12-character name shows 9 characters plus the dots, while a name of exactly 10 is kept
        // whole.
        if (itemName.Length > 10)
        {
            itemName = itemName.Substring(0, 9) + "...";
        }

        textRewardName.text = itemName;
        textRewardGold.text = "+" + itemData.count;
        textRewardCoupon.text = "+" + itemData.coupon;
        textRewardGold.gameObject.SetActive(true);
        textRewardCoupon.gameObject.SetActive(true);
        textRecordStatus.gameObject.SetActive(false);
    }

    public void InitWithdrawItem(PayHistoryS2C itemData)
    {
        textRecordTime.text = Constant.Unix2Str(itemData.time, "MM/dd HH:mm:ss");
        textRecordNum.text = Constant.ToFixedFloor(itemData.amount, 2) + "元";
        textRecordStatus.text = itemData.desc;
        // One colour is applied to time, amount and status so the whole row takes the status
        // colour.
        Color color = GetTextColor(itemData.status);
        textRecordTime.color = color;
        textRecordNum.color = color;
        textRecordStatus.color = color;
        textRewardGold.gameObject.SetActive(false);
        textRewardCoupon.gameObject.SetActive(false);
        textRecordStatus.gameObject.SetActive(true);
    }

    // 申请状态(0 已申请,1 成功),2 处理中），3 已处理）,4 失败,
    // 5 没有达到提现金额，6 没有打卡达到要求,
    // 7 优惠码与微信号相同,8 头像或昵称含有敏感词。
    private Color GetTextColor(int status)
    {
        // Status 1 is green and 2 and 3 use the normal colour; every other value, including 0 and
        // any unlisted code, falls through to red.
        switch (status)
        {
            case 1:
                return colorGreenText;
            case 2:
                return colorNormalText;
            case 3:
                return colorNormalText;
            case 4:
                return colorRedText;
            case 5:
                return colorRedText;
            case 6:
                return colorRedText;
            case 7:
                return colorRedText;
            case 8:
                return colorRedText;
        }

        return colorRedText;
    }
}
