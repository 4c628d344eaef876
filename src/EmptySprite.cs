/*
 * Builds a 1×1 white sprite pivoted at its bottom-left corner on first use and caches it. Unity's
 * null check rebuilds it after the sprite is destroyed.
 */
using UnityEngine;

public static class EmptySprite
{
    private static Sprite instance;

    public static Sprite Get()
    {
        if (instance == null)
        {
            instance = OnePixelWhiteSprite();
        }

        return instance;
    }

    private static Sprite OnePixelWhiteSprite()
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, Color.white);
        texture.Apply();
        return Sprite.Create(texture, new Rect(0, 0, 1f, 1f), Vector2.zero);
    }
}
