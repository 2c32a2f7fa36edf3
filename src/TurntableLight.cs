/*
 * Switches this object's Image among three light sprites by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurntableLight : MonoBehaviour
{
    public Sprite lightWS;
    public Sprite lightYS;
    public Sprite lightRS;

    /// <summary>
    /// 用于显示图片色调的枚举
    /// </summary>
    public enum enumLightColor
    {
        w,
        y,
        r
    }
    
    public void ShowColor(int n)
    {
        var image = transform.GetComponent<Image>();
        // The cases follow the enum order w 0, y 1, r 2, so (int)enumLightColor values can be
        // passed; any other number leaves the sprite unchanged.
        switch (n)
        {
            case 0:
                image.sprite = lightWS;
                break;
            case 1:
                image.sprite = lightYS;
                break;
            case 2:
                image.sprite = lightRS;
                break;
        }
    }
}
