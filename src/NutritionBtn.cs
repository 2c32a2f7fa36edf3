/*
 * Drives one growth-fluid button from a server item. Init picks one of three display states from
 * the item's daily count and remaining seconds, then calls the matching Init*UI method. In the
 * countdown state, a LeanTween value tween on this GameObject counts down left_second in the
 * shared _params and then switches the button to the ready state. Clicks go through OnClickBtn,
 * which may show a toast or open the nutrition UI for the item's mode. The mode, cast to int,
 * indexes the icon and title sprite arrays, so those arrays must cover every mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class NutritionBtn : MonoBehaviour
{
    public Button btn;
    public Transform animaGroup;
    public Image iconImage;
    public Image iconGray;
    public Image titleImage;
    public Text timerText;
    public Text infoText;

    public Sprite iconDefS;
    public Sprite[] iconSpriteA;

    public Sprite titleGraySprite;
    public Sprite[] titleSpriteA;

    private BtnState BTN_STATE;

    private UserInfoConfS2C.GrowthFluidItem _params;

    void Start()
    {
        // The listener is added to the Button on this GameObject, which need not be the btn field
        // whose interactable flag the state methods toggle.
        transform.GetComponent<Button>().onClick.AddListener(OnClickBtn);
    }

    public void HideIcon()
    {
        iconImage.sprite = iconDefS;
        iconImage.SetNativeSize();
    }

    public void ShowIcon()
    {
        iconImage.sprite = iconSpriteA[(int)_params.mode];
        iconImage.SetNativeSize();
    }

    private void OnClickBtn()
    {
        if (GameMain.Instance.IsNutritionSuccess)
        {
            return;
        }

        // When HasNoRipe is false for this mode, a toast lasting 3 says all of that fruit is ripe
        // and should be harvested, and the nutrition UI is not opened.
        if (!GameMain.Instance.HasNoRipe(_params.mode))
        {
            GameCtrl.Instance.OpenToastUI(
                Constant.GetAppleName(_params.mode) + "全部成熟,请及时收获", "", 3);
            return;
        }

        GameCtrl.Instance.OpenNutritionUI(_params.mode);
    }

    public void Init(UserInfoConfS2C.GrowthFluidItem m_params)
    {
        _params = m_params;
        // 停掉上一次Init留下的倒计时，它会改写新数据并把按钮留在关闭状态
        LeanTween.cancel(gameObject);
        // The countdown state disables this component, so it is switched back on before a new
        // state is chosen.
        transform.GetComponent<Button>().enabled = true;
        // count 收取次数  left_second剩下秒数
        if (_params.count == 0)
        {
            BTN_STATE = BtnState.noTimes;
        }
        else if (_params.left_second == 0)
        {
            BTN_STATE = BtnState.ok;
        }
        else if (_params.left_second > 0)
        {
            BTN_STATE = BtnState.time;
        }
        

        switch (BTN_STATE)
        {
            case BtnState.noTimes:
                InitNoTimesUI();
                break;
            case BtnState.ok:
                InitOkUI();
                break;
            case BtnState.time:
                InitTimeUI();
                break;
        }
    }

    /// <summary>
    /// 当日次数为0
    /// </summary>
    public void InitNoTimesUI()
    {
        StopBtnAnimation();
        titleImage.gameObject.SetActive(true);
        timerText.gameObject.SetActive(false);
        iconGray.gameObject.SetActive(true);
        btn.interactable = false;
        titleImage.sprite = titleSpriteA[(int)_params.mode];
        titleImage.SetNativeSize();
        infoText.text = "今日已用完";
    }

    /// <summary>
    /// 正常状态
    /// </summary>
    public void InitOkUI()
    {
        
        // Unlike the other two states, the ready state hides the gray overlay and starts the shake
        // loop.
        titleImage.gameObject.SetActive(true);
        timerText.gameObject.SetActive(false);
        iconGray.gameObject.SetActive(false);
        btn.interactable = true;
        titleImage.sprite = titleSpriteA[(int)_params.mode];
        titleImage.SetNativeSize();
        SetInfoTextTimes();
        StartBtnAnimation();
    }

    /// <summary>
    /// 倒计时状态
    /// </summary>
    public void InitTimeUI()
    {
        titleImage.gameObject.SetActive(true);
        timerText.gameObject.SetActive(true);
        iconGray.gameObject.SetActive(true);
        btn.interactable = false;
        titleImage.sprite = titleGraySprite;
        titleImage.SetNativeSize();
        SetInfoTextTimes();

        timerText.text = Constant.FormatTime(_params.left_second);
        StopBtnAnimation();

        var button = transform.GetComponent<Button>();
        // Disabling the Button component blocks clicks for the whole countdown, on top of
        // interactable being false.
        button.enabled = false;
        LeanTween.cancel(gameObject);
        // The tween runs from left_second to 0 over left_second seconds, so the value falls one
        // unit per second; for example, 90 starts at FormatTime(90) and reaches 0 after 90 s.
        LeanTween.value(gameObject, f =>
        {
            timerText.text = Constant.FormatTime((long) f);
            // Writing back into _params keeps the stored item's remaining time in step with the
            // displayed countdown.
            _params.left_second = f;
        }, _params.left_second, 0, _params.left_second).setOnComplete(() =>
        {
            // On completion the remaining time is forced to exactly 0, and the button moves to the
            // ready state.
            _params.left_second = 0;

            transform.GetComponent<Button>().enabled = true;
            InitOkUI();
        });
    }

    private void SetInfoTextTimes()
    {
        // The size tag is Unity rich text that enlarges the count digits to 32.
        infoText.text = $"今日剩余<size=32>{_params.count}</size>次";
    }

    /// <summary>
    /// 开始循环动画
    /// </summary>
    public void StartBtnAnimation()
    {
        EffectsManager.GetInstance().StartShakingAnimation(animaGroup, 0.2f, 15);
    }

    /// <summary>
    /// 结束循环动画
    /// </summary>
    public void StopBtnAnimation()
    {
        EffectsManager.GetInstance().StopShakingAnimation(animaGroup);
    }

    /// <summary>
    /// Declaration order gives time 0, ok 1 and noTimes 2, so time is the default value of
    /// BTN_STATE.
    /// </summary>
    private enum BtnState
    {
        time,   // 倒计时
        ok,     // 变亮点击施肥
        noTimes,// 当天次数已用完
    }
}
