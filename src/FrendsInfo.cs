/*
 * Displays one friend slot as either empty or filled with a name, today's gold count and an avatar
 * loaded from a URL. When empty, Level1 mode shows an invite button and Level2 mode shows a
 * placeholder instead. SetMode must be called before SetNone, because SetNone reads the stored
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FrendsInfo : MonoBehaviour
{
    public enum Mode
    {
        Level1,
        Level2
    }

    public Button btnInvite;
    public GameObject objNone;
    public GameObject objUserInfo;
    public Image imgAvatar;
    public Text textName;
    public Text textNum;

    [HideInInspector]
    public System.Action inviteListener;

    private Mode _mode;

    private void Start()
    {
        btnInvite.onClick.AddListener(() => inviteListener?.Invoke());
    }

    public void SetMode(Mode mode)
    {
        _mode = mode;
    }

    public void SetNone()
    {
        objUserInfo.SetActive(false);
        if (_mode == Mode.Level1)
        {
            btnInvite.gameObject.SetActive(true);
            objNone.SetActive(false);
        }
        else if (_mode == Mode.Level2)
        {
            btnInvite.gameObject.SetActive(false);
            objNone.SetActive(true);
        }
    }

    public void SetUserInfo(string avatarUrl, string name, int gold)
    {
        btnInvite.gameObject.SetActive(false);
        objNone.SetActive(false);
        objUserInfo.SetActive(true);

        textName.text = name;
        // The D format prints the gold as a plain integer, so 250 shows as 今日：250.
        textNum.text = $"今日：{gold:D}";

        // The avatar arrives asynchronously, so the check skips the assignment if no sprite came
        // back or the Image was destroyed in the meantime.
        SentManager.GetInstance().LoadImageByURL(avatarUrl, (s) => {
            if (s != null && imgAvatar != null)
            {
                imgAvatar.sprite = s;
            }
        });
    }
}
