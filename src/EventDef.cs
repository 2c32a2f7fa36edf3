/// <summary>
/// Names, as string constants, the events the game raises and listens for. They cover refreshing UI
/// and opening panels, login results, currency, clock-in and cash updates, and task, ranking, cash,
/// turntable, invite and withdraw-record loads. Others cover pool-gold state and other users'
/// reward toasts. Each value is a distinct string that serves only as a key, so listeners must
/// match it exactly, including its surrounding dashes. The first group is const, baked into callers
/// when compiling and usable as switch case labels; the rest are static readonly, read at run time
/// and not usable as case labels.
/// </summary>
public class EventDef
{
    // 通知H5界面刷新事件
    public const string H5_CALLBACK_REFRESHALLUI = "--h5-callback-refreshallui--";
    // 检查是否已打开一级界面
    public const string CHECK_HAS_OPEN_2LEVEL_UI = "--check-has-open-2level-ui--";
    //---------新手教程-=----------
    // 检查帮助界面有新手教程，打开帮助界面
    public const string CHECK_SHOW_HELP_UI = "--check-show-help-ui--";

    public const string OPEN_RANKINGLIST_UI = "--open-rankinglist-ui--";
    public const string OPEN_POOLGOLD_UI = "--open-poolgold-ui--";

    public const string OPEN_RANKING_PANEL = "--open-ranking-panel--";
    public const string OPEN_TASK_PANEL = "--open-task-panel--";
    public const string OPEN_WITHDRAW_RECORD_PANEL = "--open-withdraw-record-panel--";

    public const string RESTART_GAME_SHOW_FULL_VIDEO_AD = "--restart-game-show-full-video-ad--";

    public static readonly string WX_LOGIN_SUCCESS = "--wx-login-success--";

    public static readonly string WX_LOGIN_FAIL = "--wx-login-fail--";

    public static readonly string UPDATE_USER_WX_INFO = "--update-user-wx-info--";

    public static readonly string UPDATE_USER_GOLD = "--update-user-gold--";

    public static readonly string UPDATE_USER_MONEY = "--update-user-money--";

    public static readonly string UPDATE_MONEY_EXCHANGE_RATE = "--update-money-exchange-rate--";

    public static readonly string UPDATE_CLOCK_IN_INFO = "--update-clock-in-info--";

    public static readonly string REFRESH_ALL_UI = "--refresh-all-ui--";

    public static readonly string UPDATE_CASH_PAD = "--update-cash-pad--";

    public static readonly string RELAYOUT_CASH_SV = "--relayout-cash-scrollview--";

    /// <summary>
    /// Each REFRESH_ key pairs with a LOAD_..._SUCCESS key for task, rank, rank record, cash,
    /// turntable and withdraw-record data; invite data has only the load key.
    /// </summary>
    public static readonly string REFRESH_TASK_DATA = "--refresh-task-data--";

    public static readonly string LOAD_TASK_DATA_SUCCESS = "--load-task-data-success--";

    public static readonly string RANKING_GOLD_RECORD_DATA = "--ranking-gold-record-data--";

    public static readonly string REFRESH_RANK_DATA = "--refresh-rank-data--";

    public static readonly string REFRESH_RANK_RECORD_DATA = "--refresh-rank-record-data--";

    public static readonly string LOAD_RANK_DATA_SUCCESS = "--load-rank-data-success--";

    public static readonly string LOAD_RANK_RECORD_DATA_SUCCESS = "--load-rank-record-data-success--";

    public static readonly string REFRESH_CASH_DATA = "--refresh-cash-data--";

    public static readonly string LOAD_CASH_DATA_SUCCESS = "--load-cash-data-success--";

    public static readonly string REFRESH_TURNTABLE_DATA = "--refresh-turntable-data--";

    public static readonly string LOAD_TURNTABLE_DATA_SUCCESS = "--load-turntable-data-success--";

    public static readonly string NATIVE_TASK_SUCCESS = "--native-task-success--";

    public static readonly string NATIVE_TASK_FAIL = "--native-task-fail--";

    /// <summary>
    /// Unlike its neighbours this value has no surrounding dashes, and FLYBOX_REWARD_RECEIVED uses
    /// underscores; both must be matched exactly as written.
    /// </summary>
    public static readonly string PLAY_INSTER_AD = "play-inster-ad";

    //------renew------
    public static readonly string START_GAME = "--start-game--";

    /// <summary>
    /// The RENDER_ keys parallel the UPDATE_ keys for gold, money, exchange rate, clock-in info and
    /// cash pad, but have different values, so the two sets are separate keys.
    /// </summary>
    public static readonly string RENDER_USER_GOLD = "--render-user-gold--";

    public static readonly string RENDER_USER_MONEY = "--render-user-money--";

    public static readonly string RENDER_MONEY_EXCHANGE_RATE = "--render-money-exchange-rate--";

    public static readonly string RENDER_CLOCK_IN_INFO = "--render-clock-in-info--";

    public static readonly string RENDER_CASH_PAD = "--render-cash-pad--";

    public static readonly string LOAD_INVITE_DATA_SUCCESS = "--load-invite-data-success--";

    public static readonly string FLYBOX_REWARD_RECEIVED = "--flybox_reward_received--";

    public static readonly string LOAD_WITHDRAW_RECORD_DATA_SUCCESS = "--load-withdraw-record-data-success--";

    public static readonly string REFRESH_WITHDRAW_RECORD_DATA = "--refresh-withdraw-record-data--";

    public static readonly string REFRESH_ADD_WITHDRAW_RECORD_DATA = "--refresh-add-withdraw-record-data--";

    public static readonly string SHOW_POOLGOLD_BTN_RED_DOT = "--show-poolgold-btn-red-dot--";

    public static readonly string HIDE_POOLGOLD_BTN_RED_DOT = "--hide-poolgold-btn-red-dot--";

    public static readonly string UPDATE_POOL_GOLD = "--update-pool-gold--";

    public static readonly string UPDATE_POOL_GOLD_MAX = "--update-pool-gold-max--";

    public static readonly string SHOW_OTHER_USER_REWARD_TOP_TOAST = "--show-other-user-reward-top-toast--";
}
