// The start: does Unity's part for the game's scripts on the engine stand-in. It makes the objects
// that each scene holds, wires their inspector fields by name, runs the frames and turns typed
// commands into the user's input. `dotnet run --project example`, then one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using cn.bmob.api;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Boot must run before Run: it hooks the scene builder, loads BaoBaoMain and runs one frame, so
// the first command already finds that scene's objects built.
Host.Boot();
Host.Run(Console.In);

public static class Host
{
    /// <summary>
    /// The length of one frame in seconds; wait turns seconds into a count of these frames, so
    /// "wait 0.5" runs 30 frames.
    /// </summary>
    public const float Step = 1f / 60;
    /// <summary>
    /// Scenes with these names are all built by Story() rather than by a builder of their own.
    /// </summary>
    static readonly string[] Stories = { "阿里巴巴", "白雪公主", "宝莲灯", "爱丽丝漫游奇境记" };
    /// <summary>
    /// Every object that Add made or reused for the scene being built. Build starts a new list on
    /// each load, Wire reads scripts only from these objects, and its name lookups search only this
    /// list.
    /// </summary>
    static List<GameObject> declared;
    /// <summary>
    /// Set through Application.quitting, so Run stops reading once the game calls Application.Quit.
    /// </summary>
    static bool quit;

    /// <summary>Puts the BmobEngine prefab into Resources, loads BaoBaoMain and runs its first frame.</summary>
    public static void Boot()
    {
        // Unhooking first keeps a second Boot from hooking Build twice, which would build every
        // scene's objects twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        Application.quitting -= Quit;
        Application.quitting += Quit;
        // Cleared so that Boot can start a new session after an earlier one quit.
        quit = false;
        var bmob = new GameObject("BmobEngine");
        bmob.AddComponent<BmobUnity>();
        // The prefab's BmobEngine is added disabled, and the MemberwiseClone in Component.Copy
        // carries that flag to every copy made from it.
        bmob.AddComponent<BmobEngine>().enabled = false;
        bmob.AddComponent<haha>();
        // AddResource takes the prefab out of Engine.objects and marks it not live, so it never
        // gets Awake, Start or Update; only copies made with Instantiate do.
        Engine.AddResource("BmobEngine", bmob);
        // Loading raises sceneLoaded, which runs Build for BaoBaoMain.
        SceneManager.LoadScene("BaoBaoMain");
        // One frame runs Awake and Start for the built scene before any command is read.
        Engine.Frame(Step);
    }

    static void Quit() => quit = true;

    /// <summary>Reads commands until the input ends or the game quits.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // Ends at the end of the input, or before the next read once a command has set quit.
        while (!quit && (line = input.ReadLine()) != null)
        {
            // Echoes commands that come from a file or pipe, so the output reads as a transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            // A failing command prints only its innermost exception's message, and the loop goes
            // on. GetBaseException unwraps the TargetInvocationException that the reflection calls
            // in Click raise.
            try { Do(line.Trim()); }
            catch (Exception e) { Console.WriteLine(e.GetBaseException().Message); }
        }
    }

    public static void Do(string line)
    {
        // Splits into at most four parts so that click's last argument may hold spaces; type uses
        // three, so "type PATH Tom Lee" puts "Tom Lee" into the field. A path can therefore never
        // contain a space, so an object such as "Main Camera" cannot be named here.
        var a = line.Split(' ', line.StartsWith("type ") ? 3 : 4);
        switch (a[0])
        {
            case "scene": SceneManager.LoadScene(a[1]); break;
            // click PATH MEMBER [ARG] calls a method, or sets a property, by name on every
            // component that has it.
            case "click": Click(Find(a[1]), a[2], a.Length > 3 ? a[3] : null); break;
            // The text is written directly, and no edit event is sent; a bare "type PATH" clears
            // the field.
            case "type": Find(a[1]).GetComponent<InputField>().text = a.Length > 2 ? a[2] : ""; break;
            case "value": Value(Find(a[1]), Number(a[2])); break;
            // The key is down for this one frame only, because Frame clears Input.key at its end;
            // the name must be a KeyCode member.
            case "key": Engine.Frame(Step, Enum.Parse<KeyCode>(a[1])); break;
            // A press at screen pixel x,y that lasts one frame, seen by
            // Input.GetButtonDown("Fire1") and by GUI.Button.
            case "tap": Engine.Frame(Step, null, new Vector2(Number(a[1]), Number(a[2]))); break;
            case "drag": Drag(Find(a[1]), new Vector2(Number(a[2]), Number(a[3]))); break;
            case "touch": Touch(Find(a[1])); break;
            // Rounds to whole frames: "wait 1" runs 60 frames, and "wait 0.01" (0.6 frames) runs
            // 1. Anything under half a frame, or any negative value, runs none.
            case "wait": for (int i = (int)Math.Round(Number(a[1]) / Step); i > 0; i--) Engine.Frame(Step); break;
            case "show": Show(); break;
            // A blank line trims to "" and splits into one empty part, so it does nothing.
            case "": break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under every machine locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find sees only active objects, so a hidden panel cannot be targeted until
    /// something shows it.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);

    // What a button or toggle does: the method, or the property, on each component that has it.
    static void Click(GameObject go, string method, string arg)
    {
        // Failing is reserved for the case where no component at all has the member.
        bool done = false;
        foreach (var c in go.GetComponents<Component>())
        {
            // Takes the first public method with that name, whatever its overloads. Every
            // component that has the member is acted on, not only the first.
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method);
            var p = c.GetType().GetProperty(method);
            // A method gets arg, converted to its type, as its first parameter, and the declared
            // default for every other parameter. A property is set from arg, so "click PATH isOn
            // True" switches a toggle. Disabled components are called as well.
            if (m != null)
                m.Invoke(c, m.GetParameters().Select((q, i) => i == 0 && arg != null ? Convert.ChangeType(arg, q.ParameterType, CultureInfo.InvariantCulture) : q.DefaultValue).ToArray());
            else if (p != null)
                p.SetValue(c, Convert.ChangeType(arg, p.PropertyType, CultureInfo.InvariantCulture));
            done |= m != null || p != null;
        }
        if (!done) throw new ArgumentException("no " + method + " on " + go.name);
    }

    /// <summary>
    /// Calls handle on each component of this one object that implements T. There is no raycast and
    /// no bubbling to parents, unlike a real event system.
    /// </summary>
    static void Send<T>(GameObject go, Action<T> handle)
    {
        foreach (var handler in go.GetComponents<T>()) handle(handler);
    }

    // A finger moves a scroll bar, slider or scroll view to the value.
    static void Value(GameObject go, float value)
    {
        // The finger stays at the object's own position and only wraps the value change in
        // begin-drag and end-drag, as a swipe would.
        var pointer = new PointerEventData { position = go.transform.position };
        Send<IBeginDragHandler>(go, h => h.OnBeginDrag(pointer));
        var slider = go.GetComponent<Slider>();
        // Both are set when both are present; for a ScrollRect the value is the horizontal
        // normalized position.
        if (slider != null) slider.value = value;
        var scroll = go.GetComponent<ScrollRect>();
        if (scroll != null) scroll.horizontalNormalizedPosition = value;
        Send<IEndDragHandler>(go, h => h.OnEndDrag(pointer));
    }

    static void Drag(GameObject go, Vector2 to)
    {
        // A full press, drag and release with a single OnDrag, so handlers see the pointer jump
        // straight from the object to the target.
        var pointer = new PointerEventData { position = go.transform.position };
        Send<IPointerDownHandler>(go, h => h.OnPointerDown(pointer));
        Send<IBeginDragHandler>(go, h => h.OnBeginDrag(pointer));
        // The pointer moves before OnDrag so that the handlers read the target position.
        pointer.position = to;
        Send<IDragHandler>(go, h => h.OnDrag(pointer));
        // The position is printed after the drag and again after the release, which shows whether
        // a release handler moved the object back or elsewhere.
        Console.WriteLine(go.name + " dragged to " + go.transform.position);
        Send<IEndDragHandler>(go, h => h.OnEndDrag(pointer));
        Send<IPointerUpHandler>(go, h => h.OnPointerUp(pointer));
        Console.WriteLine(go.name + " let go at " + go.transform.position);
    }

    /// <summary>
    /// Fakes a 2D trigger contact by passing the object's own Collider2D (null if it has none) to
    /// each OnTriggerEnter2D on it.
    /// </summary>
    static void Touch(GameObject go) => go.SendMessage("OnTriggerEnter2D", go.GetComponent<Collider2D>());

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Lists only objects that are active in the hierarchy, in the order they were made, each
        // by its full path.
        foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var line = Path(go);
            // Each known UI or audio component adds its state: a Slider at 0.5 adds " value 0.5",
            // and a playing clip adds something like " clip section3 4.2s playing".
            foreach (var c in go.GetComponents<Component>())
                line += c switch
                {
                    Text t => $" text \"{t.text}\"",
                    InputField f => $" input \"{f.text}\"",
                    Slider s => $" value {s.value:0.###}",
                    ScrollRect r => $" value {r.horizontalNormalizedPosition:0.###}",
                    Toggle o => o.isOn ? " on" : " off",
                    AudioSource s => $" clip {s.clip?.name} {s.time:0.##}s" + (s.isPlaying ? " playing" : ""),
                    _ => ""
                };
            // Prints only the x of the scale.
            Console.WriteLine($"{line} at {go.transform.position} scale {go.transform.localScale.x:G4}");
        }
    }

    /// <summary>
    /// Builds the path from the root down: Text under Box under Message under Canvas prints
    /// "Canvas/Message/Box/Text", which the commands accept back.
    /// </summary>
    public static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    static void Build(Scene scene, LoadSceneMode mode)
    {
        // A new list for each scene, so Add and Wire never reuse objects from earlier scenes.
        declared = new List<GameObject>();
        // Each builder returns the names of objects that start hidden; a scene with an unknown
        // name gets nothing built.
        var hidden = Stories.Contains(scene.name) ? Story() : scene.name switch
        {
            "BaoBaoMain" => BaoBaoMain(),
            "Lesson2" => Lesson2(),
            "Lesson3Logo" => Lesson3Logo(),
            "Game1" => Game1(),
            "shu1" => Shu1(),
            "PayTest" => PayTest(),
            _ => new string[0]
        };
        // Wiring waits until the whole scene is built, so a field can point at an object made
        // later in the builder. The snapshot is taken because Wire adds components to declared
        // objects, and components it adds are not wired themselves.
        foreach (var script in declared.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray()) Wire(script);
        // Hiding comes last so that wiring can still reach these objects. It matches by name over
        // all live objects, so a same-named object left from an earlier scene is hidden too, and
        // its coroutines are dropped.
        foreach (var go in Engine.Objects.Where(g => hidden.Contains(g.name))) go.SetActive(false);
    }

    // An inspector field points at the scene object of its name, made under the script's object
    // where the scene has none; lists, clips and odd names are set by the scene itself.
    static void Wire(MonoBehaviour script)
    {
        // Only public instance fields are wired; non-public fields are left to the script.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            // Skips fields that are not Objects (lists, arrays, numbers) and fields the builder
            // has already set. The Object != treats a destroyed object as null, so a field
            // pointing at one is wired again.
            if (!typeof(Object).IsAssignableFrom(type) || field.GetValue(script) as Object != null) continue;
            // A declared object with the field's name wins, wherever it sits in the scene.
            // Otherwise a new child named after the field is made under the script's object; it is
            // not added to declared, so two scripts with the same field name each get their own.
            var go = declared.FirstOrDefault(g => g.name == field.Name) ?? Child(script.transform, field.Name);
            // A GameObject field gets the object itself; a component field gets the object's
            // existing component of that type, or a new one.
            object value = type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
            // An empty Text shows its field name, so the show output can tell such fields apart.
            if (value is Text text && text.text == "") text.text = field.Name;
            field.SetValue(script, value);
        }
    }

    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    // The object at the path, made with the components where the scene has none yet.
    static GameObject Add(string path, params Type[] components)
    {
        // Walks the path one name at a time: the first name matches only a declared root, and each
        // later one matches a child of the previous object, active or not.
        GameObject go = null;
        foreach (var name in path.Split('/'))
        {
            var found = go == null ? declared.FirstOrDefault(g => g.name == name && g.transform.parent == null) : go.transform.Find(name)?.gameObject;
            // Every missing part is created and recorded in declared. Run after
            // "Canvas/MainPanel", "Canvas/MainPanel/Carousel" reuses Canvas and MainPanel and
            // creates only Carousel.
            if (found == null) declared.Add(found = go == null ? new GameObject(name) : Child(go.transform, name));
            go = found;
        }
        // Components go only on the last object and are added even when it already existed, so two
        // Adds with the same type give two components.
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Mono at 44100 samples a second, so the length comes out in whole seconds: Clip("A", 1) gives
    /// 44100 / 44100 = 1 second.
    /// </summary>
    static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 44100, 1, 44100, false);

    /// <summary>
    /// The Text goes at the leaf, while MessageManager goes on Message, the Text's grandparent.
    /// </summary>
    static void MessageBox() => Add("Canvas/Message/Box/Text", typeof(Text)).transform.parent.parent.gameObject.AddComponent<MessageManager>();

    static string[] BaoBaoMain()
    {
        Add("BaoBaoManager", typeof(BaoBaoManager));
        // Kept for Panel_ForgetPwd.Main below; Wire would otherwise look for an object named
        // "Main".
        var main = Add("Canvas/MainPanel");
        var show = Add("Canvas/MainPanel/Carousel", typeof(ScrollRect), typeof(ToggleGroup), typeof(MyImageListShow)).GetComponent<MyImageListShow>();
        // Makes five toggles in one ToggleGroup, with only the first on. Each toggle's change
        // calls MyImageListShow's OnMoveToPage1 to OnMoveToPage5 by name, and CreateDelegate
        // throws when such a method taking a bool is missing.
        show.toggleArray = Enumerable.Range(1, 5).Select(i =>
        {
            var toggle = Add("Canvas/MainPanel/Carousel/Toggle" + i, typeof(Toggle)).GetComponent<Toggle>();
            toggle.group = show.GetComponent<ToggleGroup>();
            toggle.isOn = i == 1;
            toggle.onValueChanged.AddListener((UnityAction<bool>)Delegate.CreateDelegate(typeof(UnityAction<bool>), show, "OnMoveToPage" + i));
            return toggle;
        }).ToArray();
        Add("Canvas/LoginPanel", typeof(Panel_Login));
        Add("Canvas/RigsterPanel", typeof(Panel_Rigster));
        Add("Canvas/ForgotPwdPanel", typeof(Panel_ForgetPwd)).GetComponent<Panel_ForgetPwd>().Main = main;
        Add("Canvas/QuitPanel");
        Add("Canvas/Panel_Pay", typeof(Panel_Pay));
        Add("Canvas/Panel_Game", typeof(Panel_Game));
        MessageBox();
        Add("BmobListener", typeof(listener));
        // The "cav" tag goes on the Cav root, not on Panel_Read.
        Add("Cav/Panel_Read", typeof(PanelRead)).transform.parent.tag = "cav";
        // The other panels start hidden, along with three debug objects that Wire makes as
        // children named after fields; MainPanel, Panel_Pay and Panel_Game stay visible.
        return new[] { "LoginPanel", "RigsterPanel", "ForgotPwdPanel", "QuitPanel", "nameDebug", "emailDebug", "pwd1Debug", "Panel_Read" };
    }

    static string[] Lesson2()
    {
        Add("Lesson2Controller", typeof(Lesson2Controller));
        Add("canvas/Effect");
        foreach (var letter in new[] { typeof(Lessoin2A), typeof(Lessoin2B), typeof(Lessoin2C) })
        {
            // Cuts the first eight characters of the type name, so Lessoin2A gives "A" and the
            // object "canvas/A/LetterA".
            var name = letter.Name.Substring(8);
            var go = Add($"canvas/{name}/Letter{name}", letter, typeof(Collider2D));
            go.transform.localPosition = new Vector3(-176, 0, 0);
            // Set by reflection because each of the three types has its own audioList field: a
            // one-second clip named after the letter and a two-second "_word" clip.
            letter.GetField("audioList").SetValue(go.GetComponent(letter), new[] { Clip(name, 1), Clip(name + "_word", 2) });
        }
        // Hides B to Z, Effect, A_obj and NextBtn, so LetterB and LetterC start hidden and only
        // canvas/A shows.
        return "BCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => c.ToString()).Concat(new[] { "Effect", "A_obj", "NextBtn" }).ToArray();
    }

    static string[] Lesson3Logo()
    {
        Add("Lesson3LogoController", typeof(Lesson3LogoController));
        return new[] { "JieShao" };
    }

    static string[] Game1()
    {
        var game = Add("game1Controller", typeof(game1Controller)).GetComponent<game1Controller>();
        // The lists are filled here because Wire skips fields that are not Objects.
        game.tiList = new List<GameObject>();
        game.daList = new List<GameObject>();
        for (int i = 1; i <= 5; i++)
        {
            game.tiList.Add(Add("Canvas/Ti" + i));
            game.daList.Add(Add("Canvas/Da" + i));
        }
        game.moveList = new[] { Add("Background", typeof(ParallaxOffset)).GetComponent<ParallaxOffset>() };
        game.tuzi = Add("TuZi").transform;
        game.lang = Add("Lang").transform;
        // Lang starts at x -8. It sits left of langpos1 to langpos6, which lie at x -6, -4, -2, 0,
        // 2 and 4 (2i - 8), while tupos1 to tupos4 lie at 3, 6, 9 and 12.
        game.lang.position = new Vector3(-8, 0, 0);
        for (int i = 1; i <= 4; i++) Add("tupos" + i).transform.position = new Vector3(3 * i, 0, 0);
        for (int i = 1; i <= 6; i++) Add("langpos" + i).transform.position = new Vector3(2 * i - 8, 0, 0);
        // All ten Ti and Da objects start hidden, along with the named results.
        return new[] { "dui", "cuo", "Win", "GameOver", "DaDou" }.Concat(game.tiList.Concat(game.daList).Select(g => g.name)).ToArray();
    }

    static string[] Shu1()
    {
        var book = Add("AR1", typeof(AR1Contrller)).GetComponent<AR1Contrller>();
        // 25 line objects and 25 three-second clips, matched by index.
        book.TextList = Enumerable.Range(0, 25).Select(i => Add("AR1/Line" + i)).ToArray();
        book.audioList = Enumerable.Range(0, 25).Select(i => Clip("page" + i, 3)).ToArray();
        // Tagged so that Camera.main finds it; it stays at z 0.
        Add("Main Camera", typeof(Camera)).tag = "MainCamera";
        var sam = Add("Sam", typeof(BoxCollider));
        sam.tag = "sam";
        // Sam is at the screen centre (540, 960 of 1080 by 1920) at z 10, with a 200 by 200 box. A
        // ray from the camera at a screen point within 100 pixels of the centre on both axes hits
        // it, since the box's far face at z 10.5 is beyond the ray's start at z 0.
        sam.transform.position = new Vector3(540, 960, 10);
        sam.GetComponent<BoxCollider>().size = new Vector3(200, 200, 1);
        // Every line and SamUI start hidden.
        return book.TextList.Select(g => g.name).Append("SamUI").ToArray();
    }

    static string[] Story()
    {
        var story = Add("audioController", typeof(audioController)).GetComponent<audioController>();
        story.bar = Add("Canvas/bar", typeof(Scrollbar)).GetComponent<Scrollbar>();
        // The bar starts at 1.
        story.bar.value = 1;
        // 14 sections; section i's clip lasts 20 + 7i seconds, so section0 lasts 20 s and
        // section13 lasts 111 s.
        story.audioSourceList = Enumerable.Range(0, 14).Select(i =>
        {
            var section = Add("Canvas/Section" + i, typeof(AudioTimeController)).GetComponent<AudioTimeController>();
            section.audioClip = Clip("section" + i, 20 + 7 * i);
            return section;
        }).ToArray();
        Add("BackToStart", typeof(BackToStart));
        Add("Read", typeof(DontDestroy)).tag = "read";
        return new string[0];
    }

    static string[] PayTest()
    {
        // pay and listener share the camera's object, and MessageBox gives the scene its message
        // panel.
        Add("Main Camera", typeof(Camera), typeof(pay), typeof(listener)).tag = "MainCamera";
        MessageBox();
        return new string[0];
    }
}
