/// <summary>
/// 提现选项的点击处理
/// </summary>
public interface IOnClickCashItem
{
    /// <summary>
    /// Both methods receive a CashItemInfo, but only this one also takes the isShowNoMoneyMsg flag.
    /// </summary>
    void OnClickCashItem(CashItemInfo info, bool isShowNoMoneyMsg);

    void OnClickClockInCashItem(CashItemInfo info);
}
