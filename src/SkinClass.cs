/*
 * Serializable record of one skin's sprites, colours and unlock state.
 */
using UnityEngine;

[System.Serializable]
public class SkinClass
{
    public string SkinID;
    public Sprite sprite;
    public Color SpriteColor;
    public Color trayColor;
    public Sprite groundSprite;
    public bool IsUnlocked = false;
}
