// The host's part, as the Unity editor and player would play it: builds the two scenes in code, wired
// as the inspector would wire them, runs the engine's frames and takes the player's input as commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Start runs before the first command, so the garage is built and has run one frame when input
    /// begins. End of input, where ReadLine gives null, ends the program.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Commands read from a file are not shown on screen, so each one is echoed before its
            // output to keep the transcript readable.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Run(line);
        }
    }

    /// <summary>
    /// Loads the garage scene and runs its first frame.
    /// </summary>
    public static void Start()
    {
        // Build must be set before the first load, because Engine.Load calls it to create the
        // scene's objects.
        Engine.Build = Build;
        SceneManager.LoadScene("Garage");
        // LoadScene only records the scene name. This frame carries out the load: it clears the
        // old objects, builds the new ones, sends Awake and OnEnable, then Start and Update.
        // Calling Start again replaces the scene, while PlayerPrefs and static fields stay.
        Engine.Frame();
    }

    public static void Build(string scene)
    {
        // Any name but "Garage" builds the gameplay scene, including the "GamePlay" that
        // LoadingSpin asks for.
        if (scene == "Garage")
        {
            BuildGarage();
        }
        else
        {
            BuildGamePlay();
        }
    }

    static void BuildGarage()
    {
        // Engine.running is false while Build runs, so AddComponent and SetActive send no messages
        // here. Every field wired after AddComponent is therefore set before Awake and OnEnable,
        // which come only once Build returns.
        GameObject canvas = Obj("Canvas");
        SelectionMenu menu = canvas.AddComponent<SelectionMenu>();
        menu.BlackOut = Obj("BlackOut", canvas);
        menu.MainMenu = Obj("MainMenu", canvas);
        menu.totalCoinsMainMenu = Label("totalCoinsMainMenu", menu.MainMenu);
        Label("PlayText", menu.MainMenu, "Play");
        menu.objectiveScreen = Obj("objectiveScreen", canvas);
        menu.VehicleSelection = Obj("VehicleSelection", canvas);
        menu.totalCoinsVehicleSelection = Label("totalCoinsVehicleSelection", menu.VehicleSelection);
        menu.selectVehicleButton = Obj("selectVehicleButton", menu.VehicleSelection);
        Button selectButton = menu.selectVehicleButton.AddComponent<Button>();
        Label("SelectText", menu.selectVehicleButton, "Select");
        menu.ColorSelection = Obj("ColorSelection", canvas);
        menu.AssetSelection = Obj("AssetSelection", canvas);
        menu.EnvSelection = Obj("EnvSelection", canvas);
        menu.totalCoinsEnvoimentSelection = Label("totalCoinsEnvoimentSelection", menu.EnvSelection);
        menu.PurchaseDialogue = Obj("PurchaseDialogue", canvas);
        Label("BuyText", menu.PurchaseDialogue, "Buy");
        menu.InsufficentDialogue = Obj("InsufficentDialogue", canvas);
        Label("NoCoinsText", menu.InsufficentDialogue, "NoCoins");

        // These lists are built with the constructor rather than Obj, which gives them a
        // RectTransform and leaves them active at their parent's origin.
        NeonContentHandler neon = new GameObject("NeonContent", menu.ColorSelection.transform, true).AddComponent<NeonContentHandler>();
        neon.sMenu = menu;
        // Ten neon items, priced 0, 50, and so on up to 450.
        Items(neon.gameObject, "Neon", 10, 50);
        StickerContentHandler stickers = new GameObject("StickerContent", menu.AssetSelection.transform, true).AddComponent<StickerContentHandler>();
        stickers.sMenu = menu;
        // Four sprites named Sticker0 to Sticker3, priced 0, 100, 200 and 300 by the next line.
        stickers.stickerArray = Enumerable.Range(0, 4).Select(i => new Sprite { name = "Sticker" + i }).ToArray();
        Items(stickers.gameObject, "Sticker", 4, 100);

        MainMenuHelp help = canvas.AddComponent<MainMenuHelp>();
        help.trainSelectionHelp = Obj("trainSelectionHelp", canvas);
        help.EnvirmentHelp = Obj("EnvirmentHelp", canvas);
        SettingController setting = canvas.AddComponent<SettingController>();
        setting.SOn = Obj("SOn", canvas);
        setting.SOff = Obj("SOff", canvas);
        TranslationController translation = canvas.AddComponent<TranslationController>();
        translation.blackout = menu.BlackOut;
        // The bar starts inactive, and on a first launch a test expects it shown within half a
        // second.
        translation.TranslationBar = Obj("TranslationBar", canvas, false);
        GameObject languages = Obj("LanguageContentTrans", translation.TranslationBar);
        translation.LanguageContentTrans = languages.transform;
        ToggleGroup languageGroup = languages.AddComponent<ToggleGroup>();
        // Six toggles in one group, SoundLanguage0 to SoundLanguage5. The child index is the
        // number passed to TranslationSound.
        for (int i = 0; i < 6; i++)
        {
            Obj("SoundLanguage" + i, languages).AddComponent<Toggle>().group = languageGroup;
        }
        menu.gamePlayColor = canvas.AddComponent<ColorManager>();
        menu.gamePlayColor.BGs = new[] { Obj("BGs", canvas).AddComponent<Image>() };
        menu.gamePlayColor.BGsTrans = new[] { Obj("BGsTrans", canvas).AddComponent<Image>() };
        menu.LoadingScript = canvas.AddComponent<LoadingSpin>();
        // Stays hidden until LoadingSpin.GamePlayLoading switches it on.
        menu.LoadingScript.LoadingScreen = Obj("LoadingScreen", canvas, false);

        // Run's enter and exit commands find this object as the first Collider tagged "Player", so
        // it needs both the tag and the Collider.
        menu.Worker = Obj("Worker");
        menu.Worker.tag = "Player";
        menu.Worker.AddComponent<Collider>();
        menu.WorkerCamera = Obj("WorkerCamera");
        menu.mobileJoystick = Obj("mobileJoystick");
        menu.MMCamera = Obj("MMCamera");
        menu.VehicleSelCamera = Obj("VehicleSelCamera");
        menu.ColorObjects = Obj("ColorObjects");
        // These spots are roots, so their local and world positions are the same. The tests expect
        // the worker at (0, 0, -6) or (3, 0, 8) and the chosen car at (0, 0, 10).
        menu.workerVehicleSelectionPosition = Obj("workerVehicleSelectionPosition", null, true, new Vector3(0, 0, -6)).transform;
        menu.workerColorSelectionPosition = Obj("workerColorSelectionPosition", null, true, new Vector3(3, 0, 8)).transform;
        menu.vehicleSelTransforn = Obj("vehicleSelTransforn", null, true, new Vector3(0, 0, 10)).transform;

        menu.mmGarage = Obj("mmGarage").AddComponent<MainMenuGarage>();
        menu.mmGarage.CarArr = new GameObject[3];
        // Cars stand at x = i * 5 - 5, which gives -5, 0 and 5, turned 90 degrees about y.
        // VehicleController.Awake stores this as each car's garage place.
        for (int i = 0; i < 3; i++)
        {
            GameObject car = Obj("Car" + i, menu.mmGarage.gameObject, true, new Vector3(i * 5 - 5, 0, 0));
            car.transform.localEulerAngles = new Vector3(0, 90, 0);
            menu.mmGarage.CarArr[i] = car;
            VehicleController vehicle = car.AddComponent<VehicleController>();
            vehicle.DefaultCarColor = new Color(1, 0.5f, 0);
            // carId is the number that "enter N" and "exit N" look up, and every trigger shares
            // the one select button.
            CarSelectionManager trigger = Obj("Trigger", car).AddComponent<CarSelectionManager>();
            trigger.carId = i;
            trigger.selectCarButton = selectButton;
            // Wheel1 to Wheel4 each hold one tyre, so a tyre's grandparent is its car.
            for (int t = 1; t <= 4; t++)
            {
                Obj("Tyre" + t, Obj("Wheel" + t, car));
            }
            vehicle.neonLightPoint = Obj("neonLightPoint", car);
            // Each car gets its own material, named Neon0 to Neon2, which starts white.
            vehicle.neonLightPoint.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Neon" + i };
            // Both sticker points start hidden, and a bought sticker is expected on both of them.
            vehicle.stickerPointOne = Obj("stickerPointOne", car, false);
            vehicle.stickerPointOne.AddComponent<SpriteRenderer>();
            vehicle.stickerPointTwo = Obj("stickerPointTwo", car, false);
            vehicle.stickerPointTwo.AddComponent<SpriteRenderer>();
        }
        Obj("Music").AddComponent<AudioSource>();
        Obj("ClickSound").AddComponent<AudioSource>();
    }

    /// <summary>
    /// A list of priced items, child i being item i; item 0 is free.
    /// </summary>
    static void Items(GameObject content, string prefix, int count, int price)
    {
        // One group per list, so turning an item on turns the other items of that list off. The
        // price i * price makes item 0 free.
        ToggleGroup group = content.AddComponent<ToggleGroup>();
        for (int i = 0; i < count; i++)
        {
            GameObject item = Obj(prefix + i, content);
            item.AddComponent<Toggle>().group = group;
            LockController lockController = item.AddComponent<LockController>();
            lockController.prefix = prefix;
            lockController.id = i;
            lockController.price = i * price;
            lockController.priceText = Label("priceText", item);
            lockController.lockImage = Obj("lockImage", item);
        }
    }

    static void BuildGamePlay()
    {
        HelpController help = Obj("HelpController").AddComponent<HelpController>();
        help.Help = Obj("Help", help.gameObject);
        GPTranslationController fonts = Obj("GPTranslationController").AddComponent<GPTranslationController>();
        // With IsEnglishLanguage set to 1, a test expects Font1 on ScoreText.
        fonts.Fonts = new[] { new Font { name = "Font0" }, new Font { name = "Font1" } };
        fonts.Texts = new[] { Label("ScoreText", fonts.gameObject), Label("TimeText", fonts.gameObject) };
        Obj("IncScore").AddComponent<IncrementScoreHandler>();
        Obj("Vehicle").AddComponent<LightAndSirenManager>();
    }

    /// <summary>
    /// A null parent leaves the object a root, since the GameObject constructor adds every new
    /// object to Engine.Roots. SetActive(true) returns at once because new objects start active.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3 position = default)
    {
        GameObject g = new GameObject(name, parent?.transform);
        g.transform.localPosition = position;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// With a key, a TextTranslator is added that fills the text from Language when it is enabled.
    /// Without a key, the text stays empty until a script sets it.
    /// </summary>
    static Text Label(string name, GameObject parent, string key = null)
    {
        Text text = Obj(name, parent).AddComponent<Text>();
        if (key != null)
        {
            text.gameObject.AddComponent<TextTranslator>().key = key;
        }
        return text;
    }

    /// <summary>
    /// Carries out one command line; a line it cannot carry out is answered with one line.
    /// </summary>
    public static void Run(string line)
    {
        // The line splits into at most two words, the command and everything after it. For
        // example, "TranslationController.TranslationClick ES" gives the call and "ES", so an
        // argument may contain spaces.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank line does nothing.
            if (words.Length == 0)
            {
                return;
            }
            switch (words[0])
            {
                case "show":
                    Show();
                    return;
                case "wait":
                    // Engine.Wait runs round(seconds * 10) frames of 0.1 s, so "wait 0.5" is five
                    // frames. A missing or unreadable number is answered with "cannot run".
                    Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return;
                case "enter":
                case "exit":
                    // First throws when no car has that id or no Collider is tagged "Player". A
                    // missing id throws too, and each case is answered with "cannot run".
                    CarSelectionManager car = Engine.All<CarSelectionManager>().First(c => c.carId == int.Parse(words[1]));
                    Collider worker = Engine.All<Collider>().First(c => c.CompareTag("Player"));
                    if (words[0] == "enter")
                    {
                        car.OnTriggerEnter(worker);
                    }
                    else
                    {
                        car.OnTriggerExit(worker);
                    }
                    return;
            }
            // Any other line must be "Type.Method [argument]". The type is looked up by its full
            // name in the game's assembly, and the target is its first component in tree order,
            // inactive objects included.
            string[] call = words[0].Split('.');
            Type type = typeof(SelectionMenu).Assembly.GetType(call[0]);
            Component target = type == null ? null : Engine.All<Component>().FirstOrDefault(type.IsInstanceOfType);
            // Both public and non-public instance methods count. An unknown type, a missing
            // component or an unknown method all leave method null, and an overloaded name throws
            // and is answered with "cannot run".
            MethodInfo method = target?.GetType().GetMethod(call[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                Console.WriteLine("cannot run: " + line + " (no such component or method in the scene)");
                return;
            }
            // Arg builds every parameter from the same argument. A parameterless method never
            // reads words[1], while a method with parameters but no argument throws.
            method.Invoke(target, method.GetParameters().Select(p => Arg(p.ParameterType, words[1])).ToArray());
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the called method arrives wrapped, so its own message is
            // printed after "error:".
            Console.WriteLine("error: " + e.InnerException.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot run: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>
    /// An int is parsed as written. A Color is "r,g,b" or "r,g,b,a" with invariant decimals and
    /// alpha 1 when left out, so "0,0,1" gives RGBA(0, 0, 1, 1). Any other type gets the word as a
    /// string, which Invoke rejects unless the parameter takes a string.
    /// </summary>
    static object Arg(Type type, string word)
    {
        if (type == typeof(int))
        {
            return int.Parse(word);
        }
        if (type == typeof(Color))
        {
            float[] c = word.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1);
        }
        return word;
    }

    /// <summary>
    /// Prints the active tree of every root, then the PlayerPrefs lines exactly as stored in the
    /// file.
    /// </summary>
    static void Show()
    {
        foreach (GameObject root in Engine.Roots)
        {
            Show(root, "");
        }
        Console.WriteLine("PlayerPrefs:");
        if (File.Exists(PlayerPrefs.File))
        {
            foreach (string pref in File.ReadAllLines(PlayerPrefs.File))
            {
                Console.WriteLine("  " + pref);
            }
        }
    }

    static void Show(GameObject g, string indent)
    {
        // Returning here hides the whole subtree, so an object under an inactive parent never
        // appears.
        if (!g.activeSelf)
        {
            return;
        }
        string line = indent + g.name;
        foreach (Component c in g.GetComponents<Component>())
        {
            // Each known component adds a suffix. A Transform adds its world position only when
            // its local position is not zero, so Car2 at local (5, 0, 0) under mmGarage at the
            // origin shows " at (5, 0, 0)".
            line += c switch
            {
                Text t => " text \"" + t.text + "\"" + (t.font ? " font " + t.font.name : ""),
                Image i => " colour " + i.color,
                Toggle t => t.isOn ? " on" : " off",
                SpriteRenderer s => " sprite " + (s.sprite ? s.sprite.name : "none"),
                MeshRenderer m => " material " + m.sharedMaterial.color,
                AudioSource a => " volume " + a.volume,
                Transform t when !t.localPosition.Equals(default(Vector3)) => " at " + t.position,
                _ => ""
            };
        }
        Console.WriteLine(line);
        for (int i = 0; i < g.transform.childCount; i++)
        {
            Show(g.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
