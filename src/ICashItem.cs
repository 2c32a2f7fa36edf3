/// <summary>
/// 提现选项
/// </summary>
public interface ICashItem
{
    /// <summary>
    /// Init takes the option's CashItemInfo and the IOnClickCashItem that is to receive its clicks.
    /// </summary>
    void Init(CashItemInfo info, IOnClickCashItem clickHandler);

    CashItemInfo GetData();

    void MaybeSelect(int id);

    void UnSelect();
}
