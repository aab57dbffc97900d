/*
 * Applies one of ten further theme sets with the same procedure as AssetImporterScript: the called
 * method records its Set in AssetsHolder.importedSet, writes each icon into the SpriteRenderer of
 * the MainMenuControl child named after the icon's index, and sets splashMat's main texture to the
 * set's splash. Only the group of Set fields differs, so a change to the import steps has to be
 * made in every method of both classes.
 */
using UnityEngine;

public class AssetImporterScript1 : MonoBehaviour
{
    /// <summary>
    /// Receives the splash; if the Inspector points it at the same material as another importer,
    /// whichever import ran last decides what shows.
    /// </summary>
    public Material splashMat;
    /// <summary>
    /// Theme sets assigned in the Inspector; each is read by just the one method named after it.
    /// </summary>
    public Set seaSet;
    public Set halloweenSet;
    public Set foodSet;
    public Set rosesSet;
    public Set weddingSet;
    public Set dogSet;
    public Set snowSet;
    public Set castleSet;
    public Set dragonSet;
    public Set autumnSet;
    public void ImportSea()
    {
        // The set is recorded before the icons and splash change, so readers of importedSet see it
        // even if the later steps fail.
        FindObjectOfType<AssetsHolder>().importedSet = seaSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        // The bound is the set's icon count, not the menu's child count; with 4 icons, children
        // "0" to "3" are updated and any others keep their old sprites.
        for (int i = 0; i < seaSet.setIcons.Length; i++)
        {
            // i + "" turns the index into the child's name; Find with a plain name like this
            // searches direct children only.
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = seaSet.setIcons[i];
        }
        // Assigning mainTexture replaces the whole splash image; nothing here restores the
        // previous one.
        splashMat.mainTexture = seaSet.splash;
    }

    public void ImportHalloween()
    {
        FindObjectOfType<AssetsHolder>().importedSet = halloweenSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < halloweenSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = halloweenSet.setIcons[i];
        }
        splashMat.mainTexture = halloweenSet.splash;
    }

    public void ImportFood()
    {
        FindObjectOfType<AssetsHolder>().importedSet = foodSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < foodSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = foodSet.setIcons[i];
        }
        splashMat.mainTexture = foodSet.splash;
    }

    public void ImportRoses()
    {
        FindObjectOfType<AssetsHolder>().importedSet = rosesSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < rosesSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = rosesSet.setIcons[i];
        }
        splashMat.mainTexture = rosesSet.splash;
    }

    public void ImportWedding()
    {
        FindObjectOfType<AssetsHolder>().importedSet = weddingSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < weddingSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = weddingSet.setIcons[i];
        }
        splashMat.mainTexture = weddingSet.splash;
    }

    public void ImportDog()
    {
        FindObjectOfType<AssetsHolder>().importedSet = dogSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < dogSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = dogSet.setIcons[i];
        }
        splashMat.mainTexture = dogSet.splash;
    }

    public void ImportSnow()
    {
        FindObjectOfType<AssetsHolder>().importedSet = snowSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < snowSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = snowSet.setIcons[i];
        }
        splashMat.mainTexture = snowSet.splash;
    }

    public void ImportCastle()
    {
        FindObjectOfType<AssetsHolder>().importedSet = castleSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < castleSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = castleSet.setIcons[i];
        }
        splashMat.mainTexture = castleSet.splash;
    }

    public void ImportDragon()
    {
        FindObjectOfType<AssetsHolder>().importedSet = dragonSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < dragonSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = dragonSet.setIcons[i];
        }
        splashMat.mainTexture = dragonSet.splash;
    }

    /// <summary>
    /// Same steps as ImportSea, on autumnSet.
    /// </summary>
    public void ImportAutumn()
    {
        FindObjectOfType<AssetsHolder>().importedSet = autumnSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < autumnSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = autumnSet.setIcons[i];
        }
        splashMat.mainTexture = autumnSet.splash;
    }
}
