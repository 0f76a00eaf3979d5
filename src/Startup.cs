/*
 * Builds the whole object graph in code, then hands control to the engine loop. BuildScene creates
 * objects through Make, wires shared references by reflection through Set and Get, and loads the
 * localization tables and tutorial sprites from files under Application.dataPath. Its order
 * matters: pages exist before sliders are placed on them, and every hand-set field is in place
 * before the final loop calls FillReferences, which fills only serialized engine-typed fields
 * still left null.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Kirurobo;
using SyveMex;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The program's start. It plays the part of the engine's scene: it makes the objects, gives
/// each component the references the scene would (shared objects by name; the rest fresh objects
/// of the field's type), loads the shipped data, and runs the player loop until the application
/// quits.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Layer of the mascot's body.
    /// </summary>
    public const int mascotLayer = 10;

    /// <summary>
    /// Layer of the mascot's edges.
    /// </summary>
    public const int edgeLayer = 11;

    /// <summary>
    /// Runs until the application quits; a number of frames, when given, quits after them.
    /// </summary>
    public static void Main(string[] args)
    {
        // An argument that is not a whole number makes int.Parse throw before the loop starts;
        // with no argument the loop gets 0.
        BuildScene();
        EngineLoop.Run(args.Length > 0 ? int.Parse(args[0]) : 0);
    }

    public static void BuildScene()
    {
        Make<UniWindowController>("UniWindowController");

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<WindowList>();
        var mainManager = camera.AddComponent<MainManager>();
        Make<FPSCounter>("FPSCounter", camera.transform);

        var menu = Make<MenuManager>("Menu");
        var menuRect = Make<RectTransform>("MenuRect", menu.transform);
        Set(menu, "menuRect", menuRect);
        // Each public MenuPage field of MenuManager gets its own page under menuRect; only the
        // tutorialPage field gets a TutorialPage, which the cast further down relies on.
        foreach (var field in typeof(MenuManager).GetFields().Where(f => f.FieldType == typeof(MenuPage)))
        {
            var page = (MenuPage)Make(field.Name == "tutorialPage" ? typeof(TutorialPage) : typeof(MenuPage), field.Name, menuRect);
            page.rectTransform = page.gameObject.AddComponent<RectTransform>();
            field.SetValue(menu, page);
        }

        var vrmRoot = new GameObject("VRM");
        vrmRoot.AddComponent<Animator>();
        mainManager.vrmRoot = vrmRoot;
        mainManager.menuManager = menu;
        // 1 << 10 is 1024, a mask that matches only the layer of the Body box made below.
        Set(mainManager, "mouseOverMask", (LayerMask)(1 << mascotLayer));
        Set(mainManager, "windowSizeSlider", MakeSlider("WindowSizeSlider", 400, 920, null));
        // menu.settingPage is set only because the page loop above has run; moved earlier, this
        // line would throw.
        Set(mainManager, "uiScaleSlider", MakeSlider("UIScaleSlider", 1, 3, menu.settingPage.transform));
        // Get reads back the slider just stored, so each trigger line must follow its Set line.
        Set(mainManager, "uiScaleSliderTrigger", Get<Slider>(mainManager, "uiScaleSlider").gameObject.AddComponent<SliderPointerUpTrigger>());
        Set(mainManager, "sizeSettingTrigger", Get<Slider>(mainManager, "windowSizeSlider").gameObject.AddComponent<SliderPointerUpTrigger>());

        var mascot = Make<MascotController>("Mascot");
        Set(mascot, "animator", mascot.gameObject.AddComponent<Animator>());
        Set(mascot, "mascotLayerMask", (LayerMask)(1 << mascotLayer));
        Set(mascot, "edgeLayerMask", (LayerMask)(1 << edgeLayer));
        mascot.transform.position = new Vector3(960, 300, 2);
        // The body's name is one of the model's parts, which MainManager checks the hit against.
        MakeBox("Body", mascot.transform, mascotLayer, Vector3.zero, new Vector3(200, 400, 1));
        // The body spans local x from -100 to 100; the edge, centred at 110 and 20 wide, spans 100
        // to 120, a strip just past the body's right side.
        MakeBox("Edge", mascot.transform, edgeLayer, new Vector3(110, 0, 0), new Vector3(20, 400, 1));

        // The manager ends up at MainCharacter/Alarm/AlarmManager: it is made under a new Alarm
        // object, which is then put under a new MainCharacter object.
        var alarm = Make<AlarmManager>("AlarmManager", new GameObject("Alarm").transform);
        alarm.transform.parent.SetParent(new GameObject("MainCharacter").transform, false);
        Set(alarm, "alarmUIPrefab", MakeAlarmRow());
        Set(alarm, "contentTransform", Make<RectTransform>("AlarmContent", menu.alarmPage.transform));
        Set(alarm, "audioMixer", new AudioMixer(Path.Combine(Application.dataPath, "AudioMixer.txt")));
        Set(alarm, "seSlider", MakeSlider("SESlider", 0, 80, menu.alarmPage.transform));
        Set(alarm, "alarmSettingPage", menu.alarmSettingPage);

        var localization = Make<CalrinexLocalization>("Localization");
        // One table per Language name in enum order, so with EN and JA, table 0 fills column 0 and
        // table 1 fills column 1 of two.
        var languages = Enum.GetNames(typeof(Language));
        Set(localization, "tableAssets", languages.Select((l, i) => LoadTable(l, i, languages.Length)).ToArray());
        Make<CalrinexLocalizationTextMeshPro>("Title").gameObject.AddComponent<TextMeshProUGUI>().text = "{ Title }";
        Make<CalrinexLocalizationTextMesh>("Greeting").gameObject.AddComponent<TextMesh>().text = "{Hello}";

        var tutorial = Make<TutorialManager>("Tutorial");
        tutorial.gameObject.AddComponent<EventTrigger>();
        // This cast succeeds only because the page loop made a TutorialPage for this field.
        var tutorialPage = (TutorialPage)menu.tutorialPage;
        tutorialPage.leftButton = Make<Button>("LeftButton", tutorialPage.transform);
        tutorialPage.rightButton = Make<Button>("RightButton", tutorialPage.transform);
        Set(tutorial, "page", tutorialPage);
        Set(tutorial, "leftButton", tutorialPage.leftButton);
        Set(tutorial, "rightButton", tutorialPage.rightButton);
        // One sprite set per LanguageType in enum order, so set i serves the language index that
        // OnLanguageChanged looks up.
        Set(tutorial, "tutorialSpritesList", Enum.GetValues(typeof(LanguageType)).Cast<LanguageType>().Select(LoadSprites).ToArray());

        Make<DebugText>("DebugText");
        Make<SettingManager>("Settings");
        Make<NotificationListener>("NotificationListener");

        // Runs last, so FillReferences finds every hand-set reference non-null and leaves it
        // alone; only this assembly's components are passed, so engine components are left
        // untouched.
        foreach (var component in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (component.GetType().Assembly == typeof(Startup).Assembly)
            {
                FillReferences(component);
            }
        }
    }

    private static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return (T)Make(typeof(T), name, parent);
    }

    /// <summary>
    /// A Transform is returned rather than added, since every GameObject already has one; a null
    /// parent leaves the object at the root.
    /// </summary>
    private static Component Make(Type type, string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return type == typeof(Transform) ? go.transform : go.AddComponent(type);
    }

    private static Slider MakeSlider(string name, float min, float max, Transform parent)
    {
        var slider = Make<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = min;
        return slider;
    }

    private static void MakeBox(string name, Transform parent, int layer, Vector3 center, Vector3 size)
    {
        var box = Make<BoxCollider>(name, parent);
        box.gameObject.layer = layer;
        box.transform.localPosition = center;
        box.size = size;
    }

    /// <summary>
    /// An alarm row, kept as a prefab under an inactive root.
    /// </summary>
    private static AlarmElement MakeAlarmRow()
    {
        var prefabs = new GameObject("Prefabs");
        // The inactive root keeps the template row inactive in the hierarchy while it serves as
        // the alarm prefab.
        prefabs.SetActive(false);
        var row = Make<AlarmElement>("AlarmRow", prefabs.transform);
        row.gameObject.AddComponent<RectTransform>();
        row.buttonImage = Make<Image>("Image", row.transform);
        row.toggle = Make<Toggle>("Toggle", row.transform);
        row.button = Make<Button>("Button", row.transform);
        row.textMesh = Make<TextMeshProUGUI>("Text", row.transform);
        return row;
    }

    /// <summary>
    /// Table i holds column i: each line of Localization/{language}.txt is a key, a tab and the
    /// text, with \n written for a line break.
    /// </summary>
    private static CalrinexLocalizationTable LoadTable(string language, int column, int columns)
    {
        var table = ScriptableObject.CreateInstance<CalrinexLocalizationTable>();
        table.name = language;
        // Each line splits on tabs into the key and the text, and anything after a second tab is
        // dropped; a line without a tab makes parts[1] throw IndexOutOfRangeException.
        table.words = File.ReadAllLines(Path.Combine(Application.dataPath, "Localization", language + ".txt"))
            .Select(line => line.Split('\t'))
            .Select(parts =>
            {
                // Only this table's own column is filled and the rest stay empty strings; for
                // example, JA is column 1 of 2, so a line Hello, tab, Hi gives key Hello with
                // values "" and Hi.
                var values = Enumerable.Repeat("", columns).ToArray();
                values[column] = parts[1];
                return new CalrinexLocalizationKeyValues(parts[0], values);
            }).ToArray();
        return table;
    }

    /// <summary>
    /// The blank tutorial images of Tutorial/{language}/, in file name order.
    /// </summary>
    private static TutorialSprites LoadSprites(LanguageType languageType)
    {
        // LanguageType is cast to Language by value, so English reads Tutorial/EN and Japanese
        // reads Tutorial/JA; a missing folder makes Directory.GetFiles throw.
        var folder = Path.Combine(Application.dataPath, "Tutorial", ((Language)(int)languageType).ToString());
        // Paths sort with the default string order, so 10.png comes before 2.png; each sprite
        // carries only the file name without extension.
        return new TutorialSprites
        {
            languageType = languageType,
            sprites = Directory.GetFiles(folder, "*.png").OrderBy(f => f)
                .Select(f => new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray(),
        };
    }

    /// <summary>
    /// Gives each serialized reference of the project's component that is still empty a fresh
    /// object of the field's type, when that type is the engine's.
    /// </summary>
    private static void FillReferences(Component component)
    {
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Climbs from the concrete type up to, but not including, MonoBehaviour, so the component
        // must derive from it; DeclaredOnly lists each level's own fields, private ones included,
        // exactly once.
        for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (var field in type.GetFields(flags | BindingFlags.DeclaredOnly))
            {
                var fieldType = field.FieldType;
                bool serialized = (field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute))) || field.IsDefined(typeof(SerializeField));
                // Skipped are unserialized fields, types outside UnityEngine's assembly or not
                // derived from UnityEngine.Object, and fields already set; the cast lets
                // UnityEngine.Object's equality operator decide whether a field is empty.
                if (!serialized || fieldType.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(fieldType)
                    || (UnityEngine.Object)field.GetValue(component) != null)
                {
                    continue;
                }

                // For example, a field x on the object named Menu gets the name Menu.x.
                string name = component.name + "." + field.Name;
                if (fieldType == typeof(GameObject))
                {
                    field.SetValue(component, new GameObject(name));
                }
                else if (typeof(Component).IsAssignableFrom(fieldType))
                {
                    field.SetValue(component, Make(fieldType, name, null));
                }
                else if (fieldType.GetConstructor(Type.EmptyTypes) != null)
                {
                    var obj = (UnityEngine.Object)Activator.CreateInstance(fieldType);
                    obj.name = name;
                    field.SetValue(component, obj);
                }
            }
        }
    }

    private static void Set(object target, string field, object value)
    {
        // GetField searches only the target's runtime type, so a private field declared on a base
        // class, or a misspelt name, gives null and the call throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }
}
