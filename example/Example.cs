// The host's part, which Unity plays on a device: builds the scene, runs frames and takes typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// One simulated frame lasts a sixtieth of a second; wait turns seconds into frames with it, so
    /// "wait 0.5" runs round(0.5 / 0.0167) = 30 frames.
    /// </summary>
    const float FrameTime = 1f / 60f;

    /// <summary>
    /// Reads commands from standard input until input ends and runs each one through Command; the
    /// prefs are saved only after the last line.
    /// </summary>
    public static void Main(string[] args)
    {
        // With --editor, every new AndroidJavaClass throws InvalidOperationException instead of
        // reaching the activity.
        Application.isEditor = args.Contains("--editor");
        // Resolved against the working directory; PlayerPrefs reads and writes its file under this
        // folder.
        Application.persistentDataPath = Path.GetFullPath("data");
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
        // Writes the prefs that commands left in memory, so a later run reads them back.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Blank placeholder art, named after what it stands for.
    /// </summary>
    static Sprite Blank(string name)
    {
        // A 1×1 texture at one pixel per unit, pivot in the middle; the sprite takes the texture's
        // name, which is what Show prints for it.
        return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1);
    }

    /// <summary>
    /// The position is set as given and is not made relative to the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// Loads afresh the scene that Unity would load, and runs its first frame.
    /// </summary>
    public static void BuildScene()
    {
        // Empties the object, Invoke and coroutine lists and resets the clock to 0, so a second
        // BuildScene starts from nothing and PlayerPrefs is read again from its file.
        Engine.Clear();
        Make("AdManager").AddComponent<AdManager>();
        AssetsHolder holder = Make("AssetsHolder").AddComponent<AssetsHolder>();

        // Each importer's Set fields get a theme in declaration order; setID is its index in crossPromo.
        GameObject importers = Make("Importers");
        Material splashMat = new Material { name = "splash" };
        List<Set> sets = new List<Set>();
        List<Promo> promos = new List<Promo>();
        foreach (MonoBehaviour importer in new MonoBehaviour[] { importers.AddComponent<AssetImporterScript>(), importers.AddComponent<AssetImporterScript1>(), importers.AddComponent<AssetImporterScript2>() })
        {
            // GetField gives null when an importer has no public splashMat field, and SetValue
            // then throws; all three importers share the one material.
            importer.GetType().GetField("splashMat").SetValue(importer, splashMat);
            foreach (FieldInfo field in importer.GetType().GetFields().Where(f => f.FieldType == typeof(Set)))
            {
                // The theme is the field name less its "Set" ending, so a field named fooSet gives
                // theme foo.
                string theme = field.Name.Substring(0, field.Name.Length - "Set".Length);
                Set set = ScriptableObject.CreateInstance<Set>();
                set.name = theme;
                // sets and promos grow together in this loop, so crossPromo[setID] is this theme's
                // own promo.
                set.setID = sets.Count;
                // Four icons, one for each of the main menu's numbered children "0" to "3".
                set.setIcons = Enumerable.Range(0, 4).Select(i => Blank(theme + " icon " + i)).ToArray();
                set.splash = new Texture2D(1, 1) { name = theme + " splash" };
                field.SetValue(importer, set);
                sets.Add(set);
                // The package name is lower-cased, so theme Foo gives com.example.foo.
                promos.Add(new Promo { icon = Blank(theme + " promo"), packageName = "com.example." + theme.ToLowerInvariant() });
            }
        }
        holder.importedSet = sets[0];

        GameObject mainMenu = Make("MainMenu");
        mainMenu.AddComponent<MainMenuControl>().mainMenu = mainMenu;
        // These children are found by name, so they must be named "0" to "3".
        for (int i = 0; i < 4; i++)
            Make(i + "", mainMenu.transform).AddComponent<SpriteRenderer>();
        NativeADUnitCustom[] slots = new NativeADUnitCustom[4];
        for (int i = 0; i < 4; i++)
        {
            // Each slot holds an Ad child with a sprite and two text meshes, and a Promo sibling
            // with its own sprite renderer.
            slots[i] = Make("MainMenuAd" + i, mainMenu.transform).AddComponent<NativeADUnitCustom>();
            GameObject ad = Make("Ad", slots[i].transform);
            slots[i].nativeAdTexture = ad.AddComponent<SpriteRenderer>();
            slots[i].headlineContent = Make("Headline", ad.transform).AddComponent<TextMesh>();
            slots[i].callToActionContent = Make("Action", ad.transform).AddComponent<TextMesh>();
            Make("Promo", slots[i].transform).AddComponent<SpriteRenderer>();
        }

        GameObject settingsMenu = Make("SettingsMenu");
        GameObject settingsAd = Make("SettingsAd", settingsMenu.transform);
        NativeADUnit settingsUnit = settingsAd.AddComponent<NativeADUnit>();
        settingsUnit.autoRefresh = true;
        settingsUnit.rootObject = settingsMenu;
        settingsUnit.nativeAdTexture = settingsAd.AddComponent<Image>();
        settingsUnit.headlineContent = Make("Headline", settingsAd.transform).AddComponent<Text>();
        settingsUnit.callToActionContent = Make("Action", settingsAd.transform).AddComponent<Text>();

        NativeADControl control = Make("NativeADControl").AddComponent<NativeADControl>();
        control.autoRefreshMainMenuAds = true;
        control.crossPromo = promos.ToArray();
        control._settingsMenuAd = settingsUnit;
        control._mainMenu0 = slots[0];
        control._mainMenu1 = slots[1];
        control._mainMenu2 = slots[2];
        control._mainMenu3 = slots[3];

        Camera camera = Make("Camera").AddComponent<Camera>();
        Canvas canvas = Make("Canvas").AddComponent<Canvas>();
        GameObject preview = Make("SlidingPreview", canvas.transform);
        SlidingPreviewControl sliding = preview.AddComponent<SlidingPreviewControl>();
        sliding.gameCam = camera;
        sliding.canvas = canvas;
        sliding.defaultPreviewSize = 300;
        sliding.previewSlider = Make("PreviewSlider", preview.transform).AddComponent<Slider>();
        sliding.previewSlider.value = 1;
        // The cast holds because every GameObject here is created with a RectTransform.
        sliding.hidePosRectT = (RectTransform)Make("PreviewHidePos", canvas.transform, -1000, -1000).transform;
        ((RectTransform)preview.transform).sizeDelta = new Vector2(300, 300);
        preview.SetActive(false);
        // Init runs before the first frame, so at that point no behaviour has had Awake or Start
        // and the Instance fields are still unset.
        sliding.Init();

        for (int i = 0; i < 4; i++)
            Make("SplashPiece" + i, null, i % 2 == 0 ? 1 : -1, i < 2 ? 1 : -1).AddComponent<SplashPieceScript>();

        // This first frame runs Awake and then Start on each active behaviour; the inactive
        // preview gets neither.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one typed command; an exception is printed, as Unity logs it.
    /// </summary>
    public static void Command(string line)
    {
        // The line is split into at most three words, and the third keeps its inner spaces: "Obj
        // SetText hello world" gives Obj, SetText and "hello world".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        try
        {
            if (words.Length == 0)
                return;
            if (words[0] == "wait")
            {
                // Anything under half a frame, or any negative time, runs no frame; 0.1 runs 6. A
                // missing argument throws IndexOutOfRangeException, which is printed below.
                for (int i = (int)Math.Round((float)Argument(words[1], typeof(float)) / FrameTime); i > 0; i--)
                    Engine.Frame(FrameTime);
            }
            else if (words[0] == "mouse")
                Input.mousePosition = new Vector3((float)Argument(words[1], typeof(float)), (float)Argument(words[2], typeof(float)), 0);
            else if (words[0] == "show")
                Show();
            else
                Call(words[0], words[1], words.Length > 2 ? words[2] : "");
        }
        catch (Exception e)
        {
            // Reflection wraps what the called member throws, so the inner exception is unwrapped
            // to print its real type and message.
            e = e is TargetInvocationException ? e.InnerException : e;
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// Calls the public method, or sets the public field or property, named member of the object or
    /// of its first component that has one, as a button, a slider, an event or UnitySendMessage does.
    /// </summary>
    static void Call(string objectName, string member, string rest)
    {
        // Only the first object with the name is reached, so names used more than once, such as
        // Headline or Ad, always reach the earliest one made.
        GameObject target = Engine.Objects.FirstOrDefault(o => o.name == objectName) ?? throw new ArgumentException("no object named " + objectName);
        // The GameObject itself is tried before its components, so a member of GameObject wins
        // over a component member with the same name; components follow in the order they were
        // added, transform first.
        object owner = new object[] { target }.Concat(target.GetComponents<Component>()).FirstOrDefault(c => c.GetType().GetMember(member).Length > 0)
            ?? throw new ArgumentException(objectName + " has no member " + member);
        // Only the first member returned is used, so only one overload can be called, and a
        // matching member that is not a method, field or property is silently skipped.
        switch (owner.GetType().GetMember(member)[0])
        {
            case MethodInfo method:
                ParameterInfo[] parameters = method.GetParameters();
                // Text is split into as many parts as there are parameters, and the last part
                // keeps its spaces: for (int, string), "3 hi there" gives 3 and "hi there".
                // Parameters with no text get their type's default.
                string[] texts = rest.Split(' ', Math.Max(1, parameters.Length));
                method.Invoke(method.IsStatic ? null : owner, parameters.Select((p, i) => Argument(i < texts.Length ? texts[i] : "", p.ParameterType)).ToArray());
                break;
            case FieldInfo field:
                field.SetValue(owner, Argument(rest, field.FieldType));
                break;
            case PropertyInfo property:
                property.SetValue(owner, Argument(rest, property.PropertyType));
                break;
        }
    }

    static object Argument(string text, Type type)
    {
        if (type == typeof(PointerEventData))
            return new PointerEventData();
        if (type == typeof(string))
            return text;
        // Empty text gives the type's default (0, false), or a new instance for a class. Other
        // text is converted with the invariant culture, so decimals use a dot.
        return text == "" ? Activator.CreateInstance(type) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints every object, whether it is active, and what its components hold.
    /// </summary>
    static void Show()
    {
        foreach (GameObject o in Engine.Objects)
        {
            // Prints activeSelf, so a child set active under an inactive parent still prints as
            // active.
            Console.WriteLine(PathOf(o.transform) + (o.activeSelf ? " active" : " inactive"));
            foreach (Component c in o.GetComponents<Component>())
                Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", Members(c)));
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// The public fields, static ones included, and properties that the component's own classes declare.
    /// </summary>
    static IEnumerable<string> Members(Component c)
    {
        const BindingFlags declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        // The walk stops at Component or MonoBehaviour, so inherited engine members such as
        // gameObject, transform and name are left out; static fields such as Instance are listed.
        for (Type t = c.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(declared))
                yield return f.Name + "=" + Format(f.GetValue(c));
            // Indexers are skipped because GetValue would need an index.
            foreach (PropertyInfo p in t.GetProperties(declared).Where(p => p.GetIndexParameters().Length == 0))
                yield return p.Name + "=" + Format(p.GetValue(c));
        }
    }

    static string Format(object value)
    {
        // Case order matters: a Material shows its texture before the general Object case applies,
        // and a string is matched before IEnumerable so it is not printed as a list of chars.
        switch (value)
        {
            case null:
                return "null";
            case Material m:
                return m.name + "(" + Format(m.mainTexture) + ")";
            case UnityEngine.Object o:
                return o.name;
            case string s:
                return "\"" + s + "\"";
            case Promo p:
                return p.packageName + "(" + Format(p.icon) + ")";
            case IEnumerable e:
                return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
            case IFormattable f:
                return f.ToString(null, CultureInfo.InvariantCulture);
            default:
                return value.ToString();
        }
    }
}
