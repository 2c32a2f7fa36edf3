/// <summary>
/// 分享内容
/// </summary>
public interface IShareContent
{
    void SetInfo(string avatarUrl, string shareUrl);

    void SaveImage(string path);
}
