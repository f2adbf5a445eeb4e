// The host's part of the engine: the start-up and Main scenes as a Unity scene would hold them (their
// objects, components and inspector wiring), the assets that Resources.Load finds, and the player's
// commands. Rendering and the online game server are not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Scene objects by name, filled only through Make, where a later object of the same name
    /// replaces the earlier entry. Entries are kept after Application.LoadLevel destroys their
    /// objects, so a lookup can find a destroyed object, and Show checks for that.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    static UIPopupList popupList;
    static UIInput nameInput;
    /// <summary>
    /// Null until BuildMain runs, so Start's frame loop uses it as the sign that Main has been
    /// built.
    /// </summary>
    public static DotsManager Dots;
    public static MenuHandler Menu;
    // The text component that each Arabic text script writes into, as its scene object holds it.
    static readonly Dictionary<string, Type> textHolders = new Dictionary<string, Type>
    {
        { "Fix3dTextCS", typeof(TextMesh) },
        { "FixGUITextCS", typeof(GUIText) },
        { "SetArabicTextExample", typeof(GUIText) },
    };

    /// <summary>
    /// Loads the start-up scene and runs frames until Main has loaded and started.
    /// </summary>
    public static void Start()
    {
        // Reset empties the scene, assets, routines and saved preferences and sets time back to 0.
        // Objects and Dots are cleared as well, so an earlier run's Main cannot end the wait below
        // at once.
        Player.Reset();
        Objects.Clear();
        Dots = null;
        foreach (string prefab in new[] { "Dot", "LineSprite", "RedRect", "BlueRect" })
        {
            // A GameObject joins the scene when it is built, and Register takes it back out, so
            // these prefabs get no frames and serve only as templates for Resources.Load and
            // Instantiate.
            Player.Register("prefabs/" + prefab, new GameObject(prefab, typeof(UISprite)));
        }
        Player.Register("prefabs/Line", new GameObject("Line", typeof(UISprite), typeof(UIButton)));
        Player.Register("ButtonRed", new Texture { name = "ButtonRed" });
        Player.Register("ButtonRedActive", new Texture { name = "ButtonRedActive" });
        Player.Register("RockFont", new UIFont { name = "RockFont" });
        // Player.LoadLevel destroys every current scene object before calling this. Only "Main"
        // builds anything; any other scene name leaves an empty scene.
        Player.loadScene = scene =>
        {
            if (scene == "Main")
            {
                BuildMain();
            }
        };

        // The anchors are assigned before the first Player.Frame, so SDKsInit's Awake and Start
        // already see them.
        SDKsInit init = Make("SDKsInit", typeof(SDKsInit)).GetComponent<SDKsInit>();
        init.anchorTopLeft = Make("AnchorTopLeft");
        init.anchorTopLeft.transform.localPosition = new Vector3(-640, 360, 0);
        init.anchorBottomRight = Make("AnchorBottomRight");
        init.anchorBottomRight.transform.localPosition = new Vector3(640, -360, 0);
        // The loop stops once Dots is set, which happens only in BuildMain. If Main never loads,
        // it stops after 600 frames (10 s of game time at 60 frames a second) with Dots still
        // null, and any later command that uses Dots ends in Execute's general catch.
        for (int frame = 0; frame < 600 && Dots == null; frame++)
        {
            Player.Frame();
        }
        // Frame collects its behaviours when it begins. Objects that BuildMain makes partway
        // through a frame therefore get their Awake, OnEnable and Start only in this extra frame.
        Player.Frame();
    }

    static GameObject Make(string name, params Type[] components)
    {
        return Objects[name] = new GameObject(name, components);
    }

    /// <summary>
    /// This runs inside LoadLevel, before any frame reaches these objects. All inspector fields are
    /// therefore set before the new behaviours' Awake and Start. The objects are made before the
    /// wiring because the Objects indexer throws for a name not yet made.
    /// </summary>
    static void BuildMain()
    {
        Make("BG", typeof(UISprite));
        Make("IngameBG", typeof(UITexture));
        foreach (string name in new[] { "Panel-MainMenu", "Panel-PauseMenu", "Panel-BoardSelection", "DotsParent", "LinesParent", "BoxesParent", "Panel-GameOver", "Panel-IngameElements", "HUD", "LevelButtonBG" })
        {
            Make(name);
        }
        foreach (string name in new[] { "TitleLabelSinglePlayer", "TitleLabelMultiPlayer", "TitleLabelPass_Play", "PlayerLabel", "OpponentNameLabel", "PlayerScore", "OpponentScore", "ResultYouWon", "ResultYouLost", "DifficultyLabel" })
        {
            Make(name, typeof(UILabel));
        }
        foreach (string name in new[] { "PlayerAvatar", "ButtonVsFriend", "ButtonVsGhost", "LevelEasy", "LevelTough" })
        {
            Make(name, typeof(UITexture));
        }
        Objects["PlayerAvatar"].transform.localPosition = new Vector3(-560, 300, 0);
        Make("OpponentAvatar").transform.localPosition = new Vector3(560, 300, 0);
        Make("TurnSprite", typeof(UISprite));
        nameInput = Make("NameInput", typeof(UIInput)).GetComponent<UIInput>();
        popupList = Make("PopupList", typeof(UIPopupList)).GetComponent<UIPopupList>();
        Translated("MoreGames", "More Games", "المزيد من الألعاب");
        Translated("Multiplayer", "Multiplayer", "متعدد اللاعبين");
        Translated("WithFriends", "With Friends", "مع الأصدقاء");
        Translated("SinglePlayer", "Single Player", "لاعب واحد");

        Menu = Make("MenuHandler", typeof(MenuHandler)).GetComponent<MenuHandler>();
        Menu.buttonVsFriend = Objects["ButtonVsFriend"];
        Menu.buttonVsGhost = Objects["ButtonVsGhost"];
        Menu.levelEasy = Objects["LevelEasy"];
        Menu.levelTough = Objects["LevelTough"];
        Menu.levelButtonBG = Objects["LevelButtonBG"];
        Menu.nameInput = nameInput.gameObject;
        Menu.difficultyLabel = Objects["DifficultyLabel"].GetComponent<UILabel>();

        Dots = Make("DotsManager", typeof(DotsManager)).GetComponent<DotsManager>();
        Dots.menuHandler = Menu;
        Dots._availablelinesArray = new List<int>();
        Dots.resultYouWon = Objects["ResultYouWon"].GetComponent<UILabel>();
        Dots.resultYouLost = Objects["ResultYouLost"].GetComponent<UILabel>();
        Dots.star1 = Make("Star1", typeof(UISprite)).GetComponent<UISprite>();
        Dots.star2 = Make("Star2", typeof(UISprite)).GetComponent<UISprite>();
        Dots.star3 = Make("Star3", typeof(UISprite)).GetComponent<UISprite>();
        Dots.star4 = Make("Star4", typeof(UISprite)).GetComponent<UISprite>();
        Dots.star5 = Make("Star5", typeof(UISprite)).GetComponent<UISprite>();
    }

    /// <summary>
    /// The label is made with a Translate component that holds both texts. The label's text stays
    /// empty until that component writes it.
    /// </summary>
    static void Translated(string name, string english, string arabic)
    {
        Translate translate = Make(name, typeof(UILabel), typeof(Translate)).GetComponent<Translate>();
        translate.englishText = english;
        translate.arabicText = arabic;
    }

    /// <summary>
    /// Runs one command: click NAME [VALUE], tap N, opponent N, text COMPONENT TEXT, wait S, show NAME
    /// or lines.
    /// </summary>
    public static void Execute(string line)
    {
        // The split gives at most three parts, so the last one keeps its spaces. For example,
        // "text Fix3dTextCS a b" becomes "text", "Fix3dTextCS" and "a b".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "click":
                    Click(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "tap":
                    // A destroyed or missing button is false through Object's bool operator. Only
                    // a live one has its onClick delegates run, as a press would run them.
                    GameObject button = Dots.GetLine(int.Parse(words[1]))._lineButton;
                    if (button)
                    {
                        EventDelegate.Execute(button.GetComponent<UIButton>().onClick);
                    }
                    else
                    {
                        Console.WriteLine("line " + words[1] + " has no button");
                    }
                    break;
                case "opponent":
                    Dots.UpdateAIMove(int.Parse(words[1]));
                    break;
                case "text":
                    Text(words[1], words.Length > 2 ? words[2] : "");
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse whatever the system locale. Run
                    // rounds seconds × 60, so 0.5 runs 30 frames.
                    Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show(words[1]);
                    break;
                case "lines":
                    // Line ids start at 1 and stop before the list's Count. Only fixed lines are
                    // printed.
                    for (int id = 1; id < Dots._lineConnnectionsArray.Count; id++)
                    {
                        if (Dots.GetLine(id)._isFixed)
                        {
                            Console.WriteLine("line " + id + ": " + Dots.GetLine(id).lineSprite.color);
                        }
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (FormatException)
        {
            Console.WriteLine("not a number: " + line);
        }
        catch (Exception e)
        {
            // A handler invoked by reflection throws a TargetInvocationException that wraps the
            // real exception, so the inner message is printed when there is one.
            Console.WriteLine("cannot " + line + ": " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// A button press: with a value, that value is first the current popup list's and input's.
    /// </summary>
    static void Click(string handler, string value)
    {
        // The value goes to both the popup list and the input, and both are made current, so the
        // handler finds it in whichever one it reads.
        if (value != null)
        {
            UIPopupList.current = popupList;
            popupList.value = value;
            UIInput.current = nameInput;
            nameInput.value = value;
        }
        // Menu is searched before Dots, and the first class that declares a public, parameterless
        // instance method of that name gets the call. DeclaredOnly leaves out inherited methods
        // such as StartCoroutine.
        foreach (MonoBehaviour target in new MonoBehaviour[] { Menu, Dots })
        {
            MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (method != null)
            {
                object result = method.Invoke(target, null);
                // A void method gives null, so only a handler that returns a value prints
                // anything.
                if (result != null)
                {
                    Console.WriteLine(result);
                }
                return;
            }
        }
        Console.WriteLine("unknown handler: " + handler);
    }

    /// <summary>
    /// Places an Arabic text script with its text on a new scene object, runs one frame (its Start)
    /// and prints what it wrote into the object's text component.
    /// </summary>
    static void Text(string script, string text)
    {
        Type holder;
        if (!textHolders.TryGetValue(script, out holder))
        {
            Console.WriteLine("unknown text component: " + script);
            return;
        }
        GameObject gameObject = new GameObject(script);
        Component textComponent = gameObject.AddComponent(holder);
        // The script class is looked up by name in the game's assembly. Its public "text" field is
        // set before the frame below, so its Start sees the text.
        Component fixer = gameObject.AddComponent(typeof(DotsManager).Assembly.GetType(script));
        fixer.GetType().GetField("text").SetValue(fixer, text);
        Player.Frame();
        Console.WriteLine(holder.GetField("text").GetValue(textComponent));
    }

    static void Show(string name)
    {
        GameObject gameObject;
        // An entry that Application.LoadLevel destroyed compares as false, so it is reported as
        // missing just like an unknown name.
        if (!Objects.TryGetValue(name, out gameObject) || !gameObject)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        string state = name + ": " + (gameObject.activeSelf ? "active" : "inactive");
        UILabel label = gameObject.GetComponent<UILabel>();
        if (label)
        {
            state += ", label \"" + label.text + "\" " + (label.enabled ? "enabled" : "disabled");
        }
        UISprite sprite = gameObject.GetComponent<UISprite>();
        if (sprite)
        {
            // The invariant culture keeps the decimal point the same on every locale.
            state += ", sprite alpha " + sprite.alpha.ToString(CultureInfo.InvariantCulture) + " colour " + sprite.color;
        }
        UITexture texture = gameObject.GetComponent<UITexture>();
        if (texture)
        {
            state += ", texture " + (texture.mainTexture ? texture.mainTexture.name : "none");
        }
        Console.WriteLine(state);
    }
}
