/*
 * Static helpers that encode a string as a QR code with ZXing and return raw Color32 pixels, a
 * Texture2D, or a Sprite with a centered pivot. The plain path builds QrCodeEncodingOptions and
 * lets BarcodeWriter render pixels, and the texture and sprite helpers wrap that result. The logo
 * path encodes a BitMatrix at level H and sizes the logo to a fraction of the code's area. It then
 * paints the logo's fully opaque pixels over the center of the rendered code. Sprite-taking
 * overloads pass the sprite's texture along.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

/// <summary>
/// 二维码生成工具集
/// </summary>
public class QrcodeUtils : MonoBehaviour
{
    /// <summary>
    /// Maps the errorCorrectionLevel argument 0 to 3 onto L, M, Q and H. Any other number makes the
    /// indexer throw KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<int, ErrorCorrectionLevel> _mapErrorCorrection = new Dictionary<int, ErrorCorrectionLevel>()
    {
        { 0, ErrorCorrectionLevel.L }, { 1, ErrorCorrectionLevel.M }, { 2, ErrorCorrectionLevel.Q }, { 3, ErrorCorrectionLevel.H }
    };

    /// <summary>
    /// 生成二维码像素点
    /// </summary>
    /// <param name="str">二维码字符串</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="margin">外边距</param>
    /// <param name="errorCorrectionLevel">纠错等级，0:L(7%); 1:M(15%); 2:Q(25%); 3:H(30%)</param>
    /// <returns>像素点</returns>
    public static Color32[] MakeQrcodePixels(string str, int width, int height, int margin = 1, int errorCorrectionLevel = 0)
    {
        var encodingOptions = new QrCodeEncodingOptions
        {
            ErrorCorrection = _mapErrorCorrection[errorCorrectionLevel],
            CharacterSet = "UTF-8",
            Width = width,
            Height = height,
            Margin = margin
        };

        var encoder = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = encodingOptions
        };
        // BarcodeWriter renders the code as UTF-8 text at the given width, height and margin,
        // returning one Color32 per pixel.
        return encoder.Write(str);
    }

    /// <summary>
    /// 生成二维码Texture2D
    /// </summary>
    /// <param name="str">二维码字符串</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="margin">外边距</param>
    /// <param name="errorCorrectionLevel">纠错等级，0:L(7%); 1:M(15%); 2:Q(25%); 3:H(30%)</param>
    /// <returns>Texture2D</returns>
    public static Texture2D MakeQrcodeTexture(string str, int width, int height, int margin = 1, int errorCorrectionLevel = 0)
    {
        var texture = new Texture2D(width, height);
        texture.SetPixels32(MakeQrcodePixels(str, width, height, margin, errorCorrectionLevel));
        // Apply uploads the pixels; without it the texture keeps showing its initial content.
        texture.Apply();
        return texture;
    }

    /// <summary>
    /// 生成二维码Sprite
    /// </summary>
    /// <param name="str">二维码字符串</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="margin">外边距</param>
    /// <param name="errorCorrectionLevel">纠错等级，0:L(7%); 1:M(15%); 2:Q(25%); 3:H(30%)</param>
    /// <returns>Sprite</returns>
    public static Sprite MakeQrcodeSprite(string str, int width, int height, int margin = 1, int errorCorrectionLevel = 0)
    {
        var texture = MakeQrcodeTexture(str, width, height, margin, errorCorrectionLevel);
        // The rect covers the full texture, with the pivot at the center.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 生成带Logo的二维码Texture2D
    /// </summary>
    /// <param name="str">二维码字符串</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="logoTexture">Logo</param>
    /// <param name="logoPercentage">logo面积与二维码面积的百分比（部分识别工具只对可允许遮挡的大小的二维码有效，该值越大，遮挡面积越大，识别难度也越大）</param>
    /// <param name="margin">外边距</param>
    /// <returns>Texture2D</returns>
    public static Texture2D MakeQrcodeWithLogoTexture(string str, int width, int height, Texture2D logoTexture, float logoPercentage = 0.06f, int margin = 1)
    {
        // This is only a warning; logo fractions above 0.15 still render.
        if (logoPercentage > 0.15)
        {
            Debug.LogWarning("Logo 面积占比过大会导致二维码难以被识别，请降低 logoPercentage 的值");
        }

        // RGBA32 with no mipmap chain.
        Texture2D img = new Texture2D(width, height, TextureFormat.RGBA32, false);

        MultiFormatWriter writer = new MultiFormatWriter();
        // Error correction is fixed at H, the strongest level, because the logo covers modules in
        // the middle. This overload takes no level argument.
        Dictionary<EncodeHintType, object> hint = new Dictionary<EncodeHintType, object>
        {
            { EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.H },
            { EncodeHintType.CHARACTER_SET, "UTF-8" },
            { EncodeHintType.MARGIN, margin }
        };

        BitMatrix bitMatrix = writer.encode(str, BarcodeFormat.QR_CODE, width, height, hint);

        // getEnclosingRectangle gives left, top, width and height of the set modules, so qrWidth
        // and qrHeight measure the code without its margin.
        int[] rectangle = bitMatrix.getEnclosingRectangle();
        int qrWidth = rectangle[2];
        int qrHeight = rectangle[3];

        int logoSize = logoTexture.width * logoTexture.height;
        // ratio scales the logo so its area is logoPercentage of the code's area while keeping its
        // aspect. Example: a 200x200 code at 0.06 targets 2400 px². A 100x100 logo (10000 px²)
        // gives sqrt(0.24) ≈ 0.49, and the int casts truncate 48.99 to a 48x48 logo.
        float ratio = Mathf.Sqrt(qrWidth * qrHeight * logoPercentage / logoSize);
        int newLogoWidth = (int)(logoTexture.width * ratio);
        int newLogoHeight = (int)(logoTexture.height * ratio);
        // These offsets center the logo on the whole texture, not on the enclosing rectangle. With
        // width 256 and a 48-pixel logo, halfW = 104.
        int halfW = (width - newLogoWidth) / 2;
        int halfH = (height - newLogoHeight) / 2;

        Texture2D newLogoTexture = TextureUtils.ScaleTexture(logoTexture, newLogoWidth, newLogoHeight);

        BarcodeWriter writer2 = new BarcodeWriter();
        // The matrix is rendered to pixels first, so the logo loop draws on top of it.
        img.SetPixels32(writer2.Write(bitMatrix));

        // Texture coordinates start at the bottom-left, and the logo is copied pixel by pixel with
        // GetPixel and SetPixel.
        for (int x = 0; x < newLogoWidth; x++)
        {
            for (int y = 0; y < newLogoHeight; y++)
            {
                Color color = newLogoTexture.GetPixel(x, y);
                if (color.a < 1)
                {
                    continue; // 如果像素点不是完全不透明，则不绘制，保留二维码原始内容
                }
                img.SetPixel(halfW + x, halfH + y, color);
            }
        }

        // Apply commits the SetPixels32 and SetPixel writes in one upload.
        img.Apply();
        return img;
    }

    /// <summary>
    /// 生成带Logo的二维码Texture2D
    /// </summary>
    /// <param name="str">二维码字符串</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="logoSprite">Logo</param>
    /// <param name="logoPercentage">logo面积与二维码面积的百分比（部分识别工具只对可允许遮挡的大小的二维码有效，该值越大，遮挡面积越大，识别难度也越大）</param>
    /// <param name="margin">外边距</param>
    /// <returns>Texture2D</returns>
    public static Texture2D MakeQrcodeWithLogoTexture(string str, int width, int height, Sprite logoSprite, float logoPercentage = 0.06f, int margin = 1)
    {
        // Uses the sprite's whole backing texture as the logo, not only the sprite's rect.
        return MakeQrcodeWithLogoTexture(str, width, height, logoSprite.texture, logoPercentage, margin);
    }

    /// <summary>
    /// 生成带Logo的二维码Sprite
    /// </summary>
    /// <param name="str">二维码字符串</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="logoTexture">Logo</param>
    /// <param name="logoPercentage">logo面积与二维码面积的百分比（部分识别工具只对可允许遮挡的大小的二维码有效，该值越大，遮挡面积越大，识别难度也越大）</param>
    /// <param name="margin">外边距</param>
    /// <returns>Sprite</returns>
    public static Sprite MakeQrcodeWithLogoSprite(string str, int width, int height, Texture2D logoTexture, float logoPercentage = 0.06f, int margin = 1)
    {
        var texture = MakeQrcodeWithLogoTexture(str, width, height, logoTexture, logoPercentage, margin);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 生成带Logo的二维码Sprite
    /// </summary>
    /// <param name="str">二维码字符串</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="logoSprite">Logo</param>
    /// <param name="logoPercentage">logo面积与二维码面积的百分比（部分识别工具只对可允许遮挡的大小的二维码有效，该值越大，遮挡面积越大，识别难度也越大）</param>
    /// <param name="margin">外边距</param>
    /// <returns>Sprite</returns>
    public static Sprite MakeQrcodeWithLogoSprite(string str, int width, int height, Sprite logoSprite, float logoPercentage = 0.06f, int margin = 1)
    {
        var texture = MakeQrcodeWithLogoTexture(str, width, height, logoSprite.texture, logoPercentage, margin);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
