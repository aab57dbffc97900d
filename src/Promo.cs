/*
 * Serializable pairing of an icon sprite with a package name string.
 */
using UnityEngine;
using System;

[System.Serializable]
public struct Promo {
	public Sprite icon;
	public string packageName;
}
