/*
 * Composes one share picture. SetQrcode and SetAvatar set the sprites shown on screen, and
 * SaveToFile rebuilds the same picture as a JPG file: it copies the background texture and pastes
 * the avatar and the QR code in at fixed pixel positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareImage : MonoBehaviour
{
    public Image imgShareImage;
    public Image imgAvatar;
    public Image imgQrcode;

    [HideInInspector]
    public int index = 0;

    public void SetQrcode(Sprite sprite)
    {
        imgQrcode.sprite = sprite;
    }

    public void SetAvatar(Sprite sprite)
    {
        imgAvatar.sprite = sprite;
    }

    public void SaveToFile(string path)
    {
        Debug.Log("save to: "+path);
        // The whole texture behind the sprite is copied, and GetPixels32 requires that texture to
        // be readable.
        var backTex = imgShareImage.sprite.texture;
        var tex = new Texture2D(backTex.width, backTex.height);
        tex.SetPixels32(0,0,backTex.width, backTex.height, backTex.GetPixels32());
        
        if (imgAvatar.sprite != null && imgAvatar.sprite.texture != null)
        {
            var temp = TextureUtils.ScaleTexture(imgAvatar.sprite.texture, 100, 100);
            // Pixel coordinates start at the bottom-left. The avatar fills 61..160 by 67..166 and
            // the QR code fills 560..659, so the background must be at least 660 by 167 pixels.
            tex.SetPixels32(61, 67, 100, 100, temp.GetPixels32());
            Destroy(temp);
        }
        
        if (imgQrcode.sprite != null && imgQrcode.sprite.texture != null)
        {
            var qrcodeTex2D = TextureUtils.ScaleTexture(imgQrcode.sprite.texture, 100, 100);
            tex.SetPixels32(560, 67, 100, 100, qrcodeTex2D.GetPixels32());
            Destroy(qrcodeTex2D);
        }
        // Apply uploads the pasted pixels before encoding. The scaled copies and the composite are
        // destroyed afterwards, and WriteAllBytes replaces any existing file.
        tex.Apply();
        var bs = tex.EncodeToJPG();
        Destroy(tex);
        System.IO.File.WriteAllBytes(path, bs);
    }
}
