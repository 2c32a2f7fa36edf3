using UnityEngine;

public class BubbleInfoS2C
{
    public int show_count; //出现次数
    public string img_url; //图片
    public string flg; //显示文字
    /// <summary>
    /// pkg and deeplink give two ways to open the promoted target.
    /// </summary>
    public string pkg; //跳转安装包名
    public string deeplink; //跳转的url
}
