/*
 * Shows a two-page how-to-play dialog, opened either during the tutorial (Help) or on demand
 * (Normal). Init returns to page 1, which points an arrow at the given apple; in Help mode a
 * countdown hides the first button until it ends. The first button moves to page 2 and starts a
 * new countdown. The second button either finishes the tutorial through HelpUI or just closes the
 * dialog. Init must run before any button click, because the handlers read the stored params.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayUI : MonoBehaviour
{
    public enum UIState
    {
        Help = 0,
        Normal = 1
    }
    /// <summary>
    /// StartRunNextTime tweens from nextTime + 1 down to 0 over nextTime seconds. With 5, the label
    /// truncates values falling from 6 to 0, so each digit shows for about 0.83 s and 0 is shown
    /// for the last stretch.
    /// </summary>
    private float nextTime = 5.0f;
    public GameObject appleArrow;
    // 0-第一页  1-第二页 
    public GameObject[] infoGroupA;
    public GameObject nextTimeGroup;
    //按钮
    public Button ok1Btn;
    public Button ok2Btn;
    //倒计时文本
    public Text nextTimeText;

    /// <summary>
    /// 1-based page number; page N shows infoGroupA[N-1].
    /// </summary>
    private int page = 1;
    private UIParams _uiParams;

   

    private const int PAGE_MAX = 2;

    private void Start()
    {
        ok1Btn.onClick.AddListener(OnClickedOk1Btn);
        ok2Btn.onClick.AddListener(OnClickedOk2Btn);
    }
    public class UIParams
    {
        public UIState UI_STATE;
        public Apple apple;
    }

    public void Init(UIParams m_uiParams)
    {
        _uiParams = m_uiParams;
       
        switch (_uiParams.UI_STATE)
        {
            case UIState.Help:
                InitHelpUI();
                break;
            case UIState.Normal:
                InitNormalUI();
                break;
        }
    }
    private void InitHelpUI()
    {
        page = 1;
        InitPage(page);
    }

    private void InitNormalUI()
    {
        page = 1;
        InitPage(page);
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        // Stops the countdown so its callbacks stop touching the UI while the dialog is hidden.
        LeanTween.cancel(gameObject);
    }

    private void OnClickedOk1Btn()
    {
        NextPage();
    }
    private void OnClickedOk2Btn()
    {
        switch (_uiParams.UI_STATE)
        {
            case UIState.Help:
                StartGame();
                break;
            case UIState.Normal:
                CloseUI();
                break;
        }
    }

    /// <summary>
    /// 切换下一个页面
    /// </summary>
    private void NextPage()
    {
        // Pages are 1-based and stop at PAGE_MAX.
        if (page >= PAGE_MAX)
        {
            return;
        }
        page++;
        InitPage(page);
        StartRunNextTime();
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    private void StartGame()
    {
        CloseUI();
        HelpUI.GetInstance().CheckHelp(HelpUI.HelpState.HelpOver);
    }

    private void CloseUI()
    {
        GameCtrl.Instance.CloseHowToPlayUI();
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    /// <param name="_page"></param>
    private void InitPage(int _page)
    {
       
        // At most one group is active: page 2 shows only index 1, and a page beyond the array
        // length hides them all.
        for (int i = 0; i < infoGroupA.Length; i++)
        {
            infoGroupA[i].SetActive(i+1 == _page);
        }
        switch (_page)
        {
            case 1:
                // Places the arrow over the apple the caller passed.
                appleArrow.transform.position = _uiParams.apple.transform.position;
                switch (_uiParams.UI_STATE)
                {
                    case UIState.Help:
                        nextTimeGroup.gameObject.SetActive(true);
                        ok1Btn.gameObject.SetActive(false);
                        StartRunNextTime();
                        break;
                    case UIState.Normal:
                        nextTimeGroup.gameObject.SetActive(false);
                        ok1Btn.gameObject.SetActive(true);
                        break;

                }
                break;
            case 2:
                // Stops any running countdown; NextPage then starts a fresh one straight after.
                LeanTween.cancel(gameObject);
                break;
        }
    }

    public void StartRunNextTime()
    {
        // Cancelling first keeps a second countdown from running alongside an earlier one on the
        // same object.
        LeanTween.cancel(gameObject);
        ok1Btn.gameObject.SetActive(false);
        nextTimeGroup.gameObject.SetActive(true);
        LeanTween.value(gameObject, nextTime + 1.0f, 0.0f, nextTime).setOnUpdate((float f) => {
            nextTimeText.text = $"{(int)f}";
        }).setOnComplete(()=> {
            nextTimeGroup.gameObject.SetActive(false);
            ok1Btn.gameObject.SetActive(true);
        });
    }
}
