/*
 * Resizes a texture by bilinear sampling. Target pixel (j, i) reads the source at (j / width, i /
 * height), so in a 100-wide target, column 50 samples the source's horizontal midpoint.
 */
using UnityEngine;

public class TextureUtils : MonoBehaviour
{
   

    /// <summary>
    /// GetPixelBilinear needs a readable source. The result is a new ARGB32 texture without
    /// mipmaps, and Apply uploads the written pixels.
    /// </summary>
    public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, TextureFormat.ARGB32, false);
        for (int i = 0; i < result.height; ++i)
        {
            for (int j = 0; j < result.width; ++j)
            {
                Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                result.SetPixel(j, i, newColor);
            }
        }
        result.Apply();
        return result;
    }
}
