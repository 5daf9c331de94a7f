// Stand-in for Stan's Assets Ultimate Mobile share and texture helpers: a Twitter share is logged; ToSprite makes a Sprite of a texture.
using UnityEngine;

public static class UM_ShareUtility
{
    public static void TwitterShare(string status, Texture2D texture = null)
    {
        // The image is read now: the caller destroys it right after this call.
        string image = texture == null ? "none" : texture.width + "x" + texture.height;
        Debug.Log("[Share] Twitter: " + status + " (image " + image + ")");
    }
}

public static class SA_TextureExtensions
{
    public static Sprite ToSprite(this Texture2D texture)
    {
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
