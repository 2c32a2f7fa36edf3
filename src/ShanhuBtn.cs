/*
 * Shows or hides a button based on NativeUtils.IsShanhuTaskValid, spins its light image while
 * enabled, and calls NativeUtils.ShowShanhuTask on click. Awake sets up a CheckShowShanhuTask on
 * the parent, which runs the check at once and again whenever the parent is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Callback payload for NativeUtils.IsShowClickEcpmButton, read by UpTaskBtn.
/// </summary>
public class IsShowClickEcpmButtonCBData
{
    public bool isShow;
}

public class ShanhuBtn : MonoBehaviour
{
    private Button shanhuBtn;

    public Image shanhuLight;

    private CheckShowShanhuTask checkShowShanhuTask;

    void Awake()
    {
        Debug.Log("----------------------------------ShanhuBtn Awake ");
        // The helper sits on the parent because the check can deactivate this object, after which
        // its own OnEnable no longer runs. The parent's OnEnable can still re-show it.
        checkShowShanhuTask = transform.parent.gameObject.GetComponent<CheckShowShanhuTask>();
        if(checkShowShanhuTask == null)
        {
            checkShowShanhuTask = transform.parent.gameObject.AddComponent<CheckShowShanhuTask>();
        }
        checkShowShanhuTask.Init(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        shanhuBtn = gameObject.GetComponent<Button>();
        shanhuBtn.onClick.AddListener(OnClickShanhuBtn);
    }

    void ShowShanhuLightAnima()
    {
        // One full turn every 5 seconds, repeated until cancelled. onUpdate pins localPosition to
        // zero on each step.
        LeanTween.rotateAroundLocal(shanhuLight.gameObject, -Vector3.forward, 360, 5f)
                    .setRepeat(-1)
                    .setOnUpdate((float f) =>
                    {
                        shanhuLight.transform.localPosition = Vector3.zero;
                    });
    }

    void HideShanhuLightAnima()
    {
        LeanTween.cancel(shanhuLight.gameObject);
    }

    public void CheckShowShanhuBtn()
    {
        bool isValid = NativeUtils.IsShanhuTaskValid();
        gameObject.SetActive(isValid);
        Debug.Log("----------------------------------CheckShowShanhuBtn " + isValid);

        CanvasGroup cg = transform.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = gameObject.AddComponent<CanvasGroup>();
        }
        cg.alpha = Constant.BoolToInt(isValid);
    }

    void OnEnable()
    {
        ShowShanhuLightAnima();
    }
    void OnDisable()
    {
        HideShanhuLightAnima();
    }

    public void OnClickShanhuBtn()
    {
        NativeUtils.ShowShanhuTask();
    }
}
