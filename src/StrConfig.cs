/// <summary>
/// 字符串配置
/// </summary>
public class StrConfig
{
    /// <summary>
    /// Colours are six hex digits with no #, a form that Constant.HexToColor accepts and renders
    /// opaque; if one is used in a rich-text color tag, a # must be put in front.
    /// </summary>
    public const string TASK_TEXT_PROGRESS_H_COLOR = "46ad38";
    public const string TASK_TEXT_PROGRESS_L_COLOR = "474477";

    public const string INFO_TEXT_BLUE_THIN_COLOR = "599bc3";
    public const string INFO_TEXT_BLUE_DEEP_COLOR = "0d6c94";
    public const string INFO_TEXT_BROWN_THIN_COLOR = "a5846c";
    public const string INFO_TEXT_BROWN_DEEP_COLOR = "7A553D";

    public const string SELECTED_MONEY_COLOR = "33a70e";
    public const string NORMAL_MONEY_COLOR = "7A553C";

    public const string MONEY_INFO_RED_COLOR = "f04242";

    public const string LABEL_BTN_H_TEXT_COLOR = "3c78e7";
    public const string LABEL_BTN_L_TEXT_COLOR = "82d8fc";

    /// <summary>
    /// Holds the same value as LABEL_BTN_H_TEXT_COLOR, so either can change without affecting the
    /// other.
    /// </summary>
    public const string TITLE_BLUE_COLOR = "3c78e7";
    public const string TITLE_PURPLE_COLOR = "9957dd";

    public const string CLICK_TIMES_GREY_COLOR = "9f9789";
    public const string CLICK_TIMES_GREEN_COLOR = "46af38";

    public const string GOLD_TEXT_INBTN_COLOR = "bf7832";

    public const string PANEL_TEXT_BLUE_COLOR = "a9e2fd";

    public const string PANEL_TEXT_GOLD_COLOR = "fef5a9";

    public const string BTN_TEXT_BLACK_COLOR = "7b553a";

    public const string BTN_TEXT_GREY_COLOR = "7b6d60";

    public const string STR_S_COLOR = "ABE2FC";

    public const string STR_S_IMPORTANT_COLOR = "FFEC75";

    public const string STR_GOLD_IMPORTANT_COLOR = "f7d66e";

    /// <summary>
    /// Braced names such as {name} and {gold} are placeholders rather than string.Format indices,
    /// so they have to be filled by text replacement; the color tags around them are Unity rich
    /// text.
    /// </summary>
    public const string OTHER_USER_REWARD_STR = "<color=#f7d66e>{name}</color>售卖了{apple_count}个{apple_name}，获得了<color=#f7d66e>{gold}金币</color>";

    public const string OTHER_USER_PAY_STR = "<color=#f7d66e>{name}</color>提现了<color=#f7d66e>{amount}元</color>";

    public const string WITHDRAW_ITEM_INFO = "<color=#FF3838>提现要求：需要{n}元，当前已有{rmb}元</color>";

    public const string PRICE_PANEL_STR = "<color=#FF4633>{price}金币</color>/个";

    /// <summary>
    /// The size tag enlarges only the percentage, setting it to 50.
    /// </summary>
    public const string UP_PROGRESS_STR = "全部{apple_name}提升了<size=50><color=#ff4343>{progress}%</color></size>";

}
