/*
 * Builds a sprite at start by copying the background texture and pasting a QR code into its
 * centre. The code is generated at 256×256 and scaled to 120×120 first.
 */
using UnityEngine;
using UnityEngine.UI;

public class QrcodeButton : MonoBehaviour
{
    public Texture2D textureBackground;

    private void Start()
    {
        Texture2D t = new Texture2D(textureBackground.width, textureBackground.height);
        t.SetPixels32(textureBackground.GetPixels32());

        int qrWidth = 120;

        Texture2D qrTexture = TextureUtils.ScaleTexture(
            QrcodeUtils.MakeQrcodeTexture("QR Code", 256, 256),
            qrWidth, qrWidth
            );

        // Centring example: a 300-pixel background gives an offset of (300 - 120) / 2 = 90.
        int qrBaseLeft = (textureBackground.width - qrWidth) / 2;
        int qrBaseBottom = (textureBackground.height - qrWidth) / 2;
        t.SetPixels32(qrBaseLeft, qrBaseBottom, qrWidth, qrWidth, qrTexture.GetPixels32());
        t.Apply();

        GetComponent<Image>().sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
    }
}
