/*
 * Same pattern as the Shanhu button. Visibility comes from an asynchronous
 * NativeUtils.IsShowClickEcpmButton reply, and a CheckShowUpTask on the parent re-checks whenever
 * the parent is re-enabled. The light spins while enabled, and a click calls
 * NativeUtils.ShowClickEcpmTask with this button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpTaskBtn : MonoBehaviour
{
    private Button upTaskBtn;

    public Image shanhuLight;
    private CheckShowUpTask checkShowUpTask;

    void Awake()
    {
        Debug.Log("----------------------------------UpTaskBtn Awake ");
        // The parent hosts the helper so re-checks still fire after this object has been hidden.
        checkShowUpTask = transform.parent.gameObject.GetComponent<CheckShowUpTask>();
        if(checkShowUpTask == null)
        {
            checkShowUpTask = transform.parent.gameObject.AddComponent<CheckShowUpTask>();
        }
        checkShowUpTask.Init(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        upTaskBtn = gameObject.GetComponent<Button>();
        upTaskBtn.onClick.AddListener(OnClickUpTaskBtn);
    }

    void ShowUpTaskLightAnima()
    {
        Debug.Log("-----------------ShowUpTaskLightAnima");
        LeanTween.rotateAroundLocal(shanhuLight.gameObject, -Vector3.forward, 360, 5f)
             .setRepeat(-1)
             .setOnUpdate((float f) =>
             {
                 shanhuLight.transform.localPosition = Vector3.zero;
             });
    }

    void HideUpTaskLightAnima()
    {
        Debug.Log("-----------------HideUpTaskLightAnima");
        LeanTween.cancel(shanhuLight.gameObject);
    }

    public void CheckShowUpTaskBtn()
    {
        // Visibility changes only inside the callback, so the button keeps its current state until
        // the reply arrives.
        NativeUtils.IsShowClickEcpmButton((IsShowClickEcpmButtonCBData data) =>
        {
            gameObject.SetActive(data.isShow);
            CanvasGroup cg = transform.GetComponent<CanvasGroup>();
            if (cg == null)
            {
                cg = gameObject.AddComponent<CanvasGroup>();
            }
            // Active state and CanvasGroup alpha are both set from the same isShow flag.
            cg.alpha = Constant.BoolToInt(data.isShow);
        });
    }

    void OnEnable()
    {
        ShowUpTaskLightAnima();
    }

    void OnDisable()
    {
        HideUpTaskLightAnima();
    }

    public void OnClickUpTaskBtn()
    {
        NativeUtils.ShowClickEcpmTask(this);
    }
}
