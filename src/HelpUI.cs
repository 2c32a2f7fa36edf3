/*
 * Tracks tutorial progress in PlayerPrefs under helpStepNum and acts on a step change. Step 1
 * reports tutorial completion to the server and opens the how-to-play screen in help mode over
 * apple 21; HelpOver hides the guide mask. Init must be called to register the instance that
 * GetInstance returns.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour
{
    public enum HelpState
    {
        HelpStep1,
        HelpOver
    }

    private static HelpUI instance;
    private static HelpState stepNum;

    public static HelpState StepNum
    {
        get
        {
            // The getter rereads PlayerPrefs on every access, so the static field only mirrors the
            // stored value. With nothing stored it returns 0, which is HelpStep1.
            stepNum = (HelpState)PlayerPrefs.GetInt("helpStepNum", 0);
            return stepNum;
        }
        set
        {
            PlayerPrefs.SetInt("helpStepNum", (int)value);
            stepNum = value;
        }
    }

    public static HelpUI GetInstance()
    {
        return instance;
    }

    public void Init()
    {
        instance = this;
    }

    public void CloseGuideMask()
    {
        GameCtrl.Instance.guideMask.SetActive(false);
    }

    public void CloseAll()
    {
        CloseGuideMask();
    }

    public void CheckHelp(HelpState step, GameObject m_target1 = null, GameObject m_target2 = null)
    {
        Debug.Log($"------------------CheckHelp step {step}");
        StepNum = step;
        switch (StepNum)
        {
            case HelpState.HelpStep1:
                // The request is not awaited: the screen opens and the loading UI closes at once.
                // The error callback does nothing.
                BaseSingleton<NetUtils>.Instance.PostRequest<NetMessageC2S, UserInfoConfS2C>(Constant.TUTORIAL_FINISH, new NetMessageC2S(), (jo) =>
                {
                    GameMain.Instance.RefreshAllUI(jo.data);
                }, (error) =>
                {

                }, "http://test.api.game.example/");
                //进入页面
                GameCtrl.Instance.OpenHowToPlayUI(new HowToPlayUI.UIParams()
                {
                    UI_STATE = HowToPlayUI.UIState.Help,
                    apple = GameMain.Instance.GetApple(21)
                });
                GameCtrl.Instance.CloseLoadingUI();
                break;
            case HelpState.HelpOver:
                CloseAll();
                break;
        }
    }

}
