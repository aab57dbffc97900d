using UnityEngine;

/// <summary>
/// The main menu. Its numbered children "0", "1", ... hold the theme's icons.
/// </summary>
public class MainMenuControl : MonoBehaviour
{
    public static MainMenuControl Instance;

    public GameObject mainMenu;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SplashPieceScript.StartAnim();
    }
}
