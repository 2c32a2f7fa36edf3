/*
 * Shows a popup whose text is the title and the message on separate lines, and destroys its own
 * GameObject when the close button is clicked or CloseBubbleTips is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleTips : MonoBehaviour
{
    private const string bubbleStr = "{title}\n{msg}";
    public Text infoText;
    public Button closeBtn;

    // Start is called before the first frame update
    private void Start()
    {
        closeBtn.onClick.AddListener(() => {
            Destroy(gameObject);
        });
    }

    public void SetInfo(string title, string msg)
    {
        infoText.text = bubbleStr.Replace("{title}", title).Replace("{msg}", msg);
    }

    public void CloseBubbleTips()
    {
        Destroy(gameObject);
    }
}
