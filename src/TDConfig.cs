/// <summary>
/// 配置
/// </summary>
public class TDConfig
{
    /// <summary>
    /// Analytics event names; the enum member names are sent as the event ids, so renaming one
    /// changes the reported data.
    /// </summary>
    public enum CONF
    {
        click_tixian,//点击事件-提现
        click_huanjinbi,//点击事件-欢金币
        click_kaishiyouxi,//点击事件-开始游戏
        click_paihangbang,//点击事件-排行榜
        click_renwujiangli,//点击事件-任务奖励
        click_zhuanpan,//点击事件-转盘
        click_cunqianguan,//点击事件-存钱罐
        click_jinbipaopao,//点击事件-金币泡泡
        click_qipaohongbao,//点击事件-气泡红包
        click_qipaohongbao1,//点击事件-气泡红包1
        click_qipaohongbao2,//点击事件-气泡红包2
        click_shezhi,//点击事件-设置
        click_tuichudenglu,//点击事件-退出登录
        click_tuichudengluqueding,//点击事件-退出登录确定
        click_zhuxiaoqueding,//点击事件-注销确认
    }
}
