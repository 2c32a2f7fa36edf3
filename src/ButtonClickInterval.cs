using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按钮点击间隔：启用时，间隔内不响应第二次点击
/// </summary>
public class ButtonClickInterval : MonoBehaviour
{
    public float interval = 1f;

    private Button _button;

    void Awake()
    {
        _button = GetComponent<Button>();
    }

    /// <summary>
    /// The listener is added on enable and removed on disable, so repeated toggling never stacks
    /// listeners.
    /// </summary>
    void OnEnable()
    {
        _button.onClick.AddListener(OnClickBtn);
    }

    void OnDisable()
    {
        _button.onClick.RemoveListener(OnClickBtn);
        // A pending re-enable is dropped when the object is switched off.
        CancelInvoke("EnableBtn");
    }

    private void OnClickBtn()
    {
        _button.interactable = false;
        Invoke("EnableBtn", interval);
    }

    private void EnableBtn()
    {
        _button.interactable = true;
    }
}
