/*
 * A reward popup tied to a button passed in through Init. Claiming posts a task-reward request
 * with that button's Id, closes the popup and opens the reward screen; when that screen completes,
 * tree data is reloaded and an interstitial ad check runs. A flow ad is shown while the popup is
 * enabled and hidden when it is disabled. Init must run before the reward button is clicked,
 * because the request reads the stored button.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsterRedEnvelopeUI : MonoBehaviour
{
    public Button closeBtn;
    public Button rewardBtn;

    private InsterREBtn oBtn;

    public void Init(InsterREBtn _oBtn)
    {
        oBtn = _oBtn;
    }

    void Start()
    {
        closeBtn.onClick.AddListener(GameCtrl.Instance.CloseInsterRedEnvelopeUI);

        rewardBtn.onClick.AddListener(OnClickRewardBtn);
    }

    private void OnClickRewardBtn()
    {
        SendInsterREReward();
    }

    /// <summary>
    /// 信封的
    /// </summary>
    private void SendInsterREReward()
    {
        // int.Parse throws if the native UID is not numeric, and in that case no request is sent.
        TaskRewardC2S message = new TaskRewardC2S
        {
            product = Constant.PRODUCT,
            task_id=oBtn.Id,
            uid=int.Parse(NativeUtils.GetUID()),
            conf_ver= GameMain.Instance.AD_CONF_VERSION
        };
        BaseSingleton<NetUtils>.Instance.PostRequest<TaskRewardC2S, TaskRewardS2C>(Constant.INSTER_RED_PACKET_RECEIVE,
        message, (res) =>
        {
            if (res.code != 0)
            {
                GameCtrl.Instance.OpenToastUI(res.msg, "", 3.0f);
                return;
            }
            Debug.Log("---------------------------res " + res.ToString());
            GameCtrl.Instance.CloseInsterRedEnvelopeUI();
            // The popup is already closed at this point, so an empty reward list ends with only a
            // toast of the server message.
            if (JObjectToRewardItem.GetReward(res.data.reward).Length == 0)
            {
                GameCtrl.Instance.OpenToastUI(res.msg, "", 3.0f);
                return;
            }
            ReceiveCompleteUI.UIParams _params = new ReceiveCompleteUI.UIParams()
            {
                rewardItems = JObjectToRewardItem.GetReward(res.data.reward),
                onComplete = () => {
                    //游戏主体刷新树的信息
                    GameMain.Instance.LoadTreeData();
                    GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.inster_RE_reward);
                }
            };
            GameCtrl.Instance.OpenReceiveCompleteUI(_params);
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI(error, "", 3.0f);
            // On request failure, the main screen's button for this popup is hidden as well.
            GameMain.Instance.insterREBtn.gameObject.SetActive(false);
        }, "http://test.api.task.example/");
    }

    private void OnEnable()
    {
        NativeUtils.ShowFlowAd("");
    }
    private void OnDisable()
    {
        NativeUtils.HideFlowAd("");
    }
}
