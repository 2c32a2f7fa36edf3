/*
 * Drives the online reward button. Init stores the task item and then does one of two things: it
 * shows the greyed tomorrow state, or it counts down the remaining seconds with a LeanTween value
 * tween. When the countdown ends it enables the button and starts the shake on imageGroup. A click
 * passes this component to GameCtrl to open the online reward screen, which reads Id and may call
 * Hide. Both the countdown and the tomorrow state cancel the tweens on this GameObject first.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineREBtn : MonoBehaviour
{
    [HideInInspector]
    public float timer = 0;
    public Text timerText;

    public Image btnBgImage;
    public Image timeImage;
    public Sprite rewardIconS;
    public Sprite tomorrowIconS;
    int id = 0;
    public TaskInfoS2C.InfoItem infoItem;
    public Transform imageGroup;

    public int Id { get => id; set => id = value; }

    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(OnClickBtn);
    }
    void OnClickBtn()
    {
        GameCtrl.Instance.OpenOnlineRedEnvelopeUI(this);
    }

    void Show()
    {
        gameObject?.SetActive(true);
        gameObject.GetComponent<Button>().interactable = true;

        btnBgImage.sprite = rewardIconS;
        btnBgImage.SetNativeSize();

        timeImage.gameObject.SetActive(true);
        timeImage.sprite = rewardIconS;
        timeImage.SetNativeSize();
    }

    public void Hide()
    {
        StopMeituanBtnAnimation();

        // Cancelling here also drops a pending countdown completion, which would otherwise
        // re-enable the button.
        LeanTween.cancel(gameObject);
        gameObject?.SetActive(true);
        timerText.text = "明日再来";
        gameObject.GetComponent<Button>().interactable = false;

        btnBgImage.sprite = tomorrowIconS;
        btnBgImage.SetNativeSize();

        timeImage.gameObject.SetActive(false);
        timeImage.sprite = tomorrowIconS;
        timeImage.SetNativeSize();

    }

    public OnlineREBtn SetId(int _id)
    {
        Id = _id;
        return this;
    }

    public void Init(TaskInfoS2C.InfoItem rpInfo)
    {
        infoItem = rpInfo;
        Id = rpInfo.task_id;
        if (GameMain.Instance.isApprove)
        {
            Hide();
            return;
        }
        if (rpInfo.pro_crt == -1 || rpInfo.times_crt == 0)
        {
            Hide();
            return;
        }
        Show();
        // Seconds left: pro_total 300 with pro_crt 240 gives 60. The tween counts 60 down to 0
        // over 60 seconds while the fill falls from 0.2 to 0.
        timer = (rpInfo.pro_total - rpInfo.pro_crt);
        timerText.text = Constant.FormatTime(timer);
        StopMeituanBtnAnimation();
        // The Button component stays disabled until completion, so clicks during the countdown do
        // nothing.
        transform.GetComponent<Button>().enabled = false;
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, (float f) =>
        {
            timerText.text = Constant.FormatTime((long)f);
            timeImage.fillAmount = f / rpInfo.pro_total;
        }, timer, 0, timer).setOnComplete(() =>
        {
            timerText.text = "可领取";
            timeImage.fillAmount = 0;
            transform.GetComponent<Button>().enabled = true;
            StartMeituanBtnAnimation();
            Show();
        });
    }

    public void StartMeituanBtnAnimation()
    {
        EffectsManager.GetInstance().StartShakingAnimation(imageGroup);
    }

    public void StopMeituanBtnAnimation()
    {
        EffectsManager.GetInstance().StopShakingAnimation(imageGroup);
    }
}
