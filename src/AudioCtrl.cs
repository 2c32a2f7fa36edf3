using UnityEngine;

/// <summary>
/// 音效控制，只在 GameMain.IsAudio 打开时播放
/// </summary>
public class AudioCtrl : MonoBehaviour
{
    private static AudioCtrl instance;

    public AudioSource audioSource;
    public AudioClip winClip;

    public static AudioCtrl GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        // The last instance to wake wins. GetInstance returns null before any Awake.
        instance = this;
    }

    public void PlayWinAudio()
    {
        if (GameMain.Instance.IsAudio)
        {
            audioSource.PlayOneShot(winClip);
        }
    }
}
