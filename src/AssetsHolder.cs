using UnityEngine;

/// <summary>
/// Holds the theme that the importers switched to last.
/// </summary>
public class AssetsHolder : MonoBehaviour
{
    public static AssetsHolder Instance;

    public Set importedSet;

    void Awake()
    {
        Instance = this;
    }
}
