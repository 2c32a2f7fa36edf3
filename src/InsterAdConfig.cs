/// <summary>
/// Enumerates ad placement points, mostly as an _open and a _reward or _use pair per feature, with
/// withdraw_success standing alone. Values are numbered from 0 in order, so inserting one renumbers
/// those after it.
/// </summary>
public class InsterAdConfig
{
    public enum InsterAdPosType
    {
        apple_collect_open,
        apple_collect_reward,

        dailySignIn_open,
        dailySignIn_reward,

        online_RE_open,
        online_RE_reward,

        inster_RE_open,
        inster_RE_reward,

        golden_nutrition_open,
        golden_nutrition_use,

        red_nutrition_open,
        red_nutrition_use,

        sun_collect_open,
        sun_collect_reward,

        market_open,
        market_reward,

        withdraw_success,
    }

}
