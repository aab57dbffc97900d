/*
 * Applies one of ten theme sets, chosen by which public method is called. Each method makes the
 * same three moves on its own Set field: it stores the set as the AssetsHolder's importedSet,
 * copies the set's icons onto the MainMenuControl children named "0", "1", "2" and onward, and
 * makes the set's splash the main texture of splashMat. Code that reads importedSet later, such as
 * NativeADControl.Start reading setID, sees whichever set was applied last.
 */
using UnityEngine;
public class AssetImporterScript : MonoBehaviour {

    /// <summary>
    /// Shared by all ten methods; every renderer using this material shows the new splash at once.
    /// </summary>
    public Material splashMat;

    /// <summary>
    /// Filled in the Inspector, one per method; an unassigned set fails when its method reads
    /// setIcons.
    /// </summary>
    public Set catsSet;
    public Set birdsSet;
    public Set loveSet;
    public Set musicSet;
    public Set butterflySet;
    public Set flowerSet;
    public Set carSet;
    public Set dollSet;
    public Set fairySet;
    public Set christmasSet;

    public void ImportCat()
    {
        // FindObjectOfType takes the first active AssetsHolder it finds; the set is stored there
        // before the menu is touched.
        FindObjectOfType<AssetsHolder>().importedSet = catsSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        // Icon i goes to the child named by the number i, so setIcons[2] lands on child "2"; a
        // missing child makes Find return null and the GetComponent call throw.
        for (int i = 0; i < catsSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = catsSet.setIcons[i];
        }
        // The splash changes last, so if the loop throws, importedSet already holds the new set
        // while the splash is still the old one.
        splashMat.mainTexture = catsSet.splash;
    }

    /// <summary>
    /// Same steps as ImportCat, on birdsSet.
    /// </summary>
    public void ImportBirdSet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = birdsSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < birdsSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = birdsSet.setIcons[i];
        }
        splashMat.mainTexture = birdsSet.splash;
    }

    public void ImportLoveSet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = loveSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < loveSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = loveSet.setIcons[i];
        }
        splashMat.mainTexture = loveSet.splash;
    }

    public void ImportMusicSet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = musicSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < musicSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = musicSet.setIcons[i];
        }
        splashMat.mainTexture = musicSet.splash;
    }

    public void ImportButterflySet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = butterflySet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < butterflySet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = butterflySet.setIcons[i];
        }
        splashMat.mainTexture = butterflySet.splash;
    }

    public void ImportFlowerSet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = flowerSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < flowerSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = flowerSet.setIcons[i];
        }
        splashMat.mainTexture = flowerSet.splash;
    }

    public void ImportCarSet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = carSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < carSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = carSet.setIcons[i];
        }
        splashMat.mainTexture = carSet.splash;
    }

    public void ImportDollSet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = dollSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < dollSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = dollSet.setIcons[i];
        }
        splashMat.mainTexture = dollSet.splash;
    }

    public void ImportFairySet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = fairySet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < fairySet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = fairySet.setIcons[i];
        }
        splashMat.mainTexture = fairySet.splash;
    }

    /// <summary>
    /// Same steps as ImportCat, on christmasSet.
    /// </summary>
    public void ImportChristmasSet()
    {
        FindObjectOfType<AssetsHolder>().importedSet = christmasSet;
        MainMenuControl mm = FindObjectOfType<MainMenuControl>();

        for (int i = 0; i < christmasSet.setIcons.Length; i++)
        {
            mm.transform.Find(i + "").GetComponent<SpriteRenderer>().sprite = christmasSet.setIcons[i];
        }
        splashMat.mainTexture = christmasSet.splash;
    }
}
