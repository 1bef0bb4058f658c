/*
 * Caches sprites from one SpriteAtlas by name. Initialize sets the atlas and starts an empty
 * cache, and both setters go through GetSprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Hands out the game atlas's sprites by name, each fetched from the atlas once.
/// </summary>
public static class AtlasCacher
{
    private static SpriteAtlas atlas;
    private static Dictionary<string, Sprite> spritesByName;

    /// <summary>
    /// Must run before any setter, since the cache is null until then. Calling it again drops every
    /// cached sprite.
    /// </summary>
    public static void Initialize(SpriteAtlas spriteAtlas)
    {
        atlas = spriteAtlas;
        spritesByName = new Dictionary<string, Sprite>();
    }

    private static Sprite GetSprite(string spriteName)
    {
        Sprite sprite;
        // The first lookup of a name stores whatever the atlas returns, null included, so later
        // calls for that name skip the atlas.
        if (!spritesByName.TryGetValue(spriteName, out sprite))
        {
            sprite = atlas.GetSprite(spriteName);
            spritesByName.Add(spriteName, sprite);
        }
        return sprite;
    }

    public static void SetSpriteToSpriteRenderer(SpriteRenderer spriteRenderer, string spriteName)
    {
        spriteRenderer.sprite = GetSprite(spriteName);
    }

    public static void SetSpriteToUIImage(Image image, string spriteName)
    {
        image.sprite = GetSprite(spriteName);
    }
}
