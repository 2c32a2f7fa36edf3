/*
 * Share content that is a single QR code on this object's Image. SaveImage encodes that sprite's
 * texture to JPG, so a readable sprite must already be set; an empty shareUrl keeps the previous
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabShareQrcode : MonoBehaviour, IShareContent
{
    public void SetInfo(string avatarUrl, string shareUrl)
    {
        if (shareUrl != null && shareUrl != "")
        {
            var qrcode = QrcodeUtils.MakeQrcodeSprite(shareUrl, 256, 256, 1);
            transform.GetComponent<Image>().sprite = qrcode;
        }
    }

    public void SaveImage(string path)
    {
        var bs = transform.GetComponent<Image>().sprite.texture.EncodeToJPG();
        System.IO.File.WriteAllBytes(path, bs);
    }
}
