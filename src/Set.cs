using UnityEngine;

/// <summary>
/// One theme: its icons for the main menu and its splash texture.
/// </summary>
public class Set : ScriptableObject
{
    /// <summary>
    /// The theme's index in NativeADControl.crossPromo.
    /// </summary>
    public int setID;
    public Sprite[] setIcons;
    public Texture splash;
}
