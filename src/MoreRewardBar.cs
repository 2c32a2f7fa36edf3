/*
 * Holds three text references and a button that opens the native task list through NativeUtils
 * once Start has wired it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreRewardBar : MonoBehaviour
{
    public Text needTitleText;
    public Text needGoldNumText;
    public Text needPayTicketNumText;
    public Button moreRewardBtn;

    private void Start()
    {
        moreRewardBtn.onClick.AddListener(OnClickMoreRewardBtn);
    }

    private void OnClickMoreRewardBtn()
    {
        NativeUtils.ShowTaskList();
    }
}
