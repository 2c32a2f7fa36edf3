/*
 * Runs the online reward dialog. Init stores the button that opened it, a reward click plays a
 * rewarded ad, and a successful ad sends the claim request with the ad's ecpm data. A success with
 * rewards closes the dialog and opens the receive screen. A failed request closes the dialog and
 * puts the button in its tomorrow state.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class OnlineRedEnvelopeUI : MonoBehaviour
{
    public Sprite[] rewardBtnImageSA;
    public Image rewardBtnImage;
    public Button closeBtn;
    public Button rewardBtn;
    OnlineREBtn oBtn;

    /// <summary>
    /// Must run before the reward button is clicked, since the ad position and task id come from
    /// this button.
    /// </summary>
    public void Init(OnlineREBtn _oBtn)
    {
        oBtn = _oBtn;
    }

    void Start()
    {
        closeBtn.onClick.AddListener(GameCtrl.Instance.CloseOnlineRedEnvelopeUI);
        rewardBtn.onClick.AddListener(OnClickRewardBtn);
    }

    private void OnEnable()
    {
        // The flow ad and the button pulse last only while the dialog is enabled; OnDisable undoes
        // both.
        EffectsManager.GetInstance().PlayBtnScaleAnima(rewardBtn.gameObject);
        NativeUtils.ShowFlowAd();
    }

    private void OnDisable()
    {
        EffectsManager.GetInstance().StopBtnScaleAnima(rewardBtn.gameObject);
        NativeUtils.HideFlowAd();
    }

    void OnClickRewardBtn()
    {
        NativeUtils.ShowRewardAd(new RewardAdData()
        {
            pos = oBtn.Id.ToString(),
            ui_type = "ad"
        }, (res) =>
        {
            SendReward(res);
        }, (error) => {
            
        });
    }

    void SendReward(RewardAdCbData adData)
    {
        TaskRewardC2S taskReward = new TaskRewardC2S()
        {
            product = Constant.PRODUCT,
            task_id = oBtn.Id,
            uid = int.Parse(NativeUtils.GetUID()),
            conf_ver = GameMain.Instance.AD_CONF_VERSION,
            param = Newtonsoft.Json.JsonConvert.SerializeObject(SentManager.AddEcpmsData<RewardAdCbData>(adData, adData))
        };

        BaseSingleton<NetUtils>.Instance.PostRequest<TaskRewardC2S, TaskRewardS2C>(Constant.ONLINE_RED_PACKET_RECEIVE, taskReward, (res) =>
        {
            // A nonzero code shows the message and leaves the dialog open.
            if (res.code != 0)
            {
                GameCtrl.Instance.OpenToastUI(res.msg);
                return;
            }
            GameCtrl.Instance.CloseOnlineRedEnvelopeUI();
            // A success with no reward items only shows the message.
            if (JObjectToRewardItem.GetReward(res.data.reward).Length > 0)
            {
                ReceiveCompleteUI.UIParams _params = new ReceiveCompleteUI.UIParams()
                {
                    rewardItems = JObjectToRewardItem.GetReward(res.data.reward),
                    onComplete = () =>
                    {
                        GameMain.Instance.LoadTreeData();
                        NativeUtils.ShowPopEcpmTask();
                        GameMain.Instance.CheckShowInsterAd(InsterAdConfig.InsterAdPosType.online_RE_reward);
                    }
                };
                GameCtrl.Instance.OpenReceiveCompleteUI(_params);
                return;
            }
            else
            {
                GameCtrl.Instance.OpenToastUI(res.msg);
                return;
            }
        }, (error) =>
        {
            GameCtrl.Instance.OpenToastUI(error);
            GameCtrl.Instance.CloseOnlineRedEnvelopeUI();
            oBtn.Hide();
        }, "http://test.api.task.example/");
    }
}
