/*
 * Applies one of five more theme sets in the same way as the other importer classes: store the
 * chosen Set as AssetsHolder.importedSet, copy its icons onto the MainMenuControl children named
 * by index, then put its splash on splashMat.
 */
using UnityEngine;

public class AssetImporterScript2 : MonoBehaviour
{

    /// <summary>
    /// Material whose main texture each method here replaces with the chosen set's splash.
    /// </summary>
    public Material splashMat;

    /// <summary>
    /// Assigned in the Inspector; each field is used only by its matching method.
    /// </summary>
    public Set fantasySet;
    public Set horseSet;
    public Set wolfSet;
    public Set sportSet;
    public Set dinosaurSet;

    public void ImportFantasy()
    {
        FindObjectOfType<AssetsHolder>().importedSet = fantasySet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        // For setIcons of length 3, children "0", "1" and "2" of the menu get the three sprites in
        // order; the menu must have a child for each index.
        for (int i = 0; i < fantasySet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = fantasySet.setIcons[i];
        }
        splashMat.mainTexture = fantasySet.splash;
    }

    public void ImportHorse()
    {
        FindObjectOfType<AssetsHolder>().importedSet = horseSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < horseSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = horseSet.setIcons[i];
        }
        splashMat.mainTexture = horseSet.splash;
    }

    public void ImportWolf()
    {
        FindObjectOfType<AssetsHolder>().importedSet = wolfSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < wolfSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = wolfSet.setIcons[i];
        }
        splashMat.mainTexture = wolfSet.splash;
    }

    public void ImportSport()
    {
        FindObjectOfType<AssetsHolder>().importedSet = sportSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < sportSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = sportSet.setIcons[i];
        }
        splashMat.mainTexture = sportSet.splash;
    }

    /// <summary>
    /// Same steps as ImportFantasy, on dinosaurSet.
    /// </summary>
    public void ImportDinosaur()
    {
        FindObjectOfType<AssetsHolder>().importedSet = dinosaurSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < dinosaurSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = dinosaurSet.setIcons[i];
        }
        splashMat.mainTexture = dinosaurSet.splash;
    }
}
