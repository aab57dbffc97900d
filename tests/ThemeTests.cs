/*
 * Checks that each Import method on Importers switches the theme everywhere it shows.
 * AssetsHolder's imported set, the four menu icons and the splash material's texture must all
 * carry the theme's name. It also checks that the splash pieces move outward from the origin,
 * speed up from one second to the next, and turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ThemeTests : SceneTest
{
    [Fact]
    public void EachImportSwitchesTheSetTheMenuIconsAndTheSplash()
    {
        (string method, string theme)[] imports =
        {
            ("ImportCat", "cats"), ("ImportBirdSet", "birds"), ("ImportLoveSet", "love"), ("ImportMusicSet", "music"),
            ("ImportButterflySet", "butterfly"), ("ImportFlowerSet", "flower"), ("ImportCarSet", "car"), ("ImportDollSet", "doll"),
            ("ImportFairySet", "fairy"), ("ImportChristmasSet", "christmas"), ("ImportSea", "sea"), ("ImportHalloween", "halloween"),
            ("ImportFood", "food"), ("ImportRoses", "roses"), ("ImportWedding", "wedding"), ("ImportDog", "dog"), ("ImportSnow", "snow"),
            ("ImportCastle", "castle"), ("ImportDragon", "dragon"), ("ImportAutumn", "autumn"), ("ImportFantasy", "fantasy"),
            ("ImportHorse", "horse"), ("ImportWolf", "wolf"), ("ImportSport", "sport"), ("ImportDinosaur", "dinosaur"),
        };
        // The material is fetched once, so each import must change the texture on that same
        // material.
        Material splash = Find<AssetImporterScript>("Importers").splashMat;
        foreach ((string method, string theme) in imports)
        {
            Enter("Importers " + method);
            Assert.Equal(theme, Find<AssetsHolder>("AssetsHolder").importedSet.name);
            for (int i = 0; i < 4; i++)
                Assert.Equal(theme + " icon " + i, Find<SpriteRenderer>(i + "").sprite.name);
            Assert.Equal(theme + " splash", splash.mainTexture.name);
        }
    }

    [Fact]
    public void SplashPiecesFlyOutwardFasterAndFasterTurningTowardTheirAngles()
    {
        Transform[] pieces = Enumerable.Range(0, 4).Select(i => Find("SplashPiece" + i).transform).ToArray();
        Vector3[] start = pieces.Select(p => p.position).ToArray();
        Enter("wait 1");
        Vector3[] after1 = pieces.Select(p => p.position).ToArray();
        Enter("wait 1");
        for (int i = 0; i < pieces.Length; i++)
        {
            Vector3 firstMove = after1[i] - start[i], secondMove = pieces[i].position - after1[i];
            // Each piece's first move points the same way as its starting position, so it flies
            // away from the origin.
            Assert.Equal(start[i].normalized, firstMove.normalized);
            // The second second covers more distance than the first, so the pieces are speeding
            // up.
            Assert.True(secondMove.magnitude > firstMove.magnitude);
            // After two seconds each piece has turned to a z angle between 0 and 270 degrees.
            Assert.True(pieces[i].eulerAngles.z > 0 && pieces[i].eulerAngles.z < 270);
        }
    }
}
