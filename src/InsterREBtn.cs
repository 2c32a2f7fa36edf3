/*
 * Drives a timed reward button. Init reads a task's progress values and does one of two things: it
 * shows a greyed tomorrow state, or it counts down the remaining seconds with a LeanTween value
 * tween. When the countdown ends it enables the button and starts the shake animation on
 * imageGroup. A click passes this component to GameCtrl, which opens the reward screen. The
 * countdown and the tomorrow state share the tweens on this GameObject, so each path cancels them
 * before starting its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsterREBtn : MonoBehaviour
{
    [HideInInspector]
    public float timer = 0;
    public Text timerText;

    public Image btnBgImage;
    public Image timeImage;
    public Sprite rewardIconS;
    public Sprite tomorrowIconS;
    int id = 0;
    public Transform imageGroup;

    public int Id { get => id; set => id = value; }

    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(OnClickBtn);
    }
    void OnClickBtn()
    {
        GameCtrl.Instance.OpenInsterRedEnvelopeUI(this);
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
        // Cancelling tweens here stops a running countdown, whose completion would otherwise
        // re-enable the button.
        StopMeituanBtnAnimation();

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

    public InsterREBtn SetId(int _id)
    {
        Id = _id;
        return this;
    }

    public void Init(TaskInfoS2C.InfoItem rpInfo)
    {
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
        // Remaining seconds: pro_total 600 and pro_crt 420 give 180. The tween runs from 180 to 0
        // over 180 seconds, so the fill starts at 0.3 and drains to 0.
        timer = (rpInfo.pro_total - rpInfo.pro_crt);
        timerText.text = Constant.FormatTime(timer);
        StopMeituanBtnAnimation();
        // Disabling the Button component itself, not just interactable, blocks clicks until the
        // tween completes.
        transform.GetComponent<Button>().enabled = false;
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, (float f) =>
        {
            timerText.text = Constant.FormatTime((long)f);
            timeImage.fillAmount = f / rpInfo.pro_total;
        }, timer, 0, timer).setOnComplete(() =>
        {
            timerText.text = "领金币";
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
