// The example host: builds the home screen's one scene as Unity would load it, then reads commands,
// one a line, runs frames and prints a status line after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ExampleScene
{
    public const string Commands = "commands: tap TAG | drag TAG DX | key K | wait N | score N | coins N | gameover | theme | rate | later | close";

    public readonly GameController game;
    public readonly Camera camera;
    public readonly GameObject cloud, bonusText;

    /// <summary>
    /// Every object is built and every field is set before the single Engine.Frame at the end,
    /// because the engine runs Awake, OnEnable and Start only inside a frame; the scripts therefore
    /// find clearPref, the labels and the popups already in place.
    /// </summary>
    public ExampleScene(string prefsFile, bool clearPref)
    {
        // Destroys whatever an earlier scene left, so FindWithTag and the frame loop reach only
        // the objects built here.
        Engine.UnloadAll();
        // Replaces the in-memory prefs with the file's lines; a file that does not exist yet
        // leaves them empty.
        PlayerPrefs.Open(prefsFile);

        var root = new GameObject("GameController");
        game = root.AddComponent<GameController>();
        game.clearPref = clearPref;
        game.textScore = Label("TextScore");
        game.textCoin = Label("TextCoin");
        game.textBestScore = Label("TextBestScore");
        game.textGameCount = Label("TextGameCount");
        game.textPrice = new GameObject("TextPrice");
        game.textPrice.AddComponent<TextMesh>();
        root.AddComponent<AudioSource>();
        var themes = root.AddComponent<ThemeManager>();
        themes.isTesting = false;
        themes.themeClrs = new[] {
            Theme(new Color(0.8f, 0.2f, 0.2f), new Color(0.4f, 0.1f, 0.1f), new Color(1f, 0.9f, 0.8f)),
            Theme(new Color(0.2f, 0.6f, 0.9f), new Color(0.1f, 0.3f, 0.45f), new Color(0.1f, 0.15f, 0.3f)),
            Theme(new Color(0.3f, 0.8f, 0.4f), new Color(0.15f, 0.4f, 0.2f), new Color(0.9f, 1f, 0.9f)) };
        root.AddComponent<MySwipe>();
        root.AddComponent<GameOver>();
        root.AddComponent<RateUs>().popUp = PopUp("RateUsPopUp");
        root.AddComponent<UnlockCharacterPopUp>().popUp = PopUp("UnlockCharacterPopUp");
        root.AddComponent<SoundOnOff>();
        root.AddComponent<MyAdColonyAds>();
        root.AddComponent<MyChartboostAd>();
        root.AddComponent<ScreenShot>();
        root.AddComponent<TakeScreenshot>();
        new GameObject("HomeMenu").AddComponent<AnimationController>();

        var eye = new GameObject("Main Camera") { tag = "MainCamera" };
        // Starts at x -51, which is Char1's x, so that character is centred at launch.
        eye.transform.position = new Vector3(-51, 0, -10);
        camera = eye.AddComponent<Camera>();
        camera.orthographicSize = 10;
        // With the fixed step of 1/60 s, drag 2 keeps 1 - 2/60, about 0.967, of the velocity each
        // frame.
        eye.AddComponent<Rigidbody>().drag = 2;
        eye.AddComponent<SwipeCamera>().smothing = 0.05f;
        // This trigger box is 1 wide and centred on the camera, and a character box is 2 wide
        // after its scale of 2, so they overlap only within 1.5 units in x. Characters are 3.875
        // apart, so at most one touches the box at a time, and entering or leaving sends trigger
        // messages to the camera's components.
        var centre = eye.AddComponent<BoxCollider>();
        centre.isTrigger = true;
        centre.size = new Vector3(1, 20, 40);
        var zoom = eye.AddComponent<ZoomByCollision>();
        zoom.button3Pos = new GameObject("Button3Pos").transform;
        zoom.button3Pos.position = new Vector3(0, 5, 0);

        var buttonMaterial = (Material)Resources.Load("Material/Material_ButtonPrimary");
        string[] buttons = { "Button1", "Button2", "Button3", "Button4", "Button5", "Button6", "Button7", "Button8", "ButtonBack", "ButtonBuy" };
        // The buttons fill two rows of five: i % 5 picks the column and i < 5 the row. Button8 (i
        // 7) gets (0.5, 0.2, 0.25), and ButtonBuy (i 9) gets (0.9, 0.2, 0.25).
        for (int i = 0; i < buttons.Length; i++)
        {
            var button = Touchable(buttons[i], GameKeys.layerButton);
            button.AddComponent<MeshRenderer>().sharedMaterial = buttonMaterial;
            button.AddComponent<WorldToScreenPos>().PosValue = new Vector3(0.1f + 0.2f * (i % 5), i < 5 ? 0.1f : 0.2f, 0.25f);
        }
        game.buttonUnlock = GameObject.FindWithTag("ButtonBuy");
        // Spaces the 25 characters evenly from x -51 to x 42, 93/24 = 3.875 apart, so Char13 sits
        // at -4.5; index keeps the 1-based number.
        for (int i = 1; i <= 25; i++)
        {
            var character = Touchable("Char" + i, GameKeys.layerPlayer);
            character.transform.position = new Vector3(-51 + (i - 1) * 93f / 24, 5, 0);
            character.transform.localScale = new Vector3(2, 2, 2);
            character.AddComponent<SetSelected>().index = i;
        }

        var tile = (Material)Resources.Load("Material/Material_Tile_GredientTranspatent");
        // Background1 uses the loaded material itself, while the others get their own copies, so
        // each can be changed alone.
        for (int i = 1; i <= 3; i++)
        {
            var background = new GameObject("Background" + i) { tag = "Background" + i };
            background.AddComponent<MeshRenderer>().sharedMaterial = i == 1 ? tile : new Material(tile);
            background.AddComponent<MoveTexture>();
        }
        cloud = new GameObject("Cloud");
        cloud.AddComponent<MeshRenderer>().sharedMaterial = new Material(tile);
        cloud.AddComponent<MoveTexture>();
        cloud.AddComponent<MoveBackroundObj>().isStartScale = false;
        bonusText = new GameObject("BonusText");
        bonusText.AddComponent<TextMesh>().text = "+10";
        bonusText.AddComponent<MeshRenderer>().sharedMaterial = new Material(tile);
        var bonus = bonusText.AddComponent<MoveBackroundObj>();
        bonus.isDestroyOnComplete = true;
        bonus.direction = "y";
        bonus.distance = 5;

        // This first frame runs every Awake and Start. Until then RateUs.instance and
        // UnlockCharacterPopUp.instance are null, and Status reads both.
        Engine.Frame();
    }

    static Text Label(string name)
    {
        var label = new GameObject(name);
        label.AddComponent<Shadow>();
        label.AddComponent<ThemeColorChanger>();
        return label.AddComponent<Text>();
    }

    static GameObject PopUp(string name)
    {
        var popUp = new GameObject(name);
        popUp.SetActive(false);
        return popUp;
    }

    static ThemeColors Theme(Color primary, Color secondary, Color main) =>
        new() { primaryColor = primary, secondaryColor = secondary, mainColor = main };

    /// <summary>
    /// Name and tag are the same, so Press can find the object by its name; the non-trigger box
    /// gives Physics.Raycast something to hit.
    /// </summary>
    static GameObject Touchable(string tag, int layer)
    {
        var g = new GameObject(tag) { tag = tag, layer = layer };
        g.AddComponent<BoxCollider>();
        g.AddComponent<TouchDetect>();
        return g;
    }

    /// <summary>
    /// n is the last word read as a number when there are two or more words, and 0 otherwise. "drag
    /// Char3 -40" gives -40 and "tap Char3" gives 0, so a tap is a drag of zero, and a bare "wait"
    /// runs no frames.
    /// </summary>
    public string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n = words.Length > 1 && int.TryParse(words[^1], out var number) ? number : 0;
        switch (words.FirstOrDefault())
        {
            case "tap":
            case "drag":
                if (words.Length < 2 || !Press(words[1], n)) return "no active object tagged " + words.ElementAtOrDefault(1);
                break;
            // The key is set for one frame and then cleared, so GetKeyDown sees it once; "key
            // escape" matches KeyCode.Escape.
            case "key":
                Input.key = words.ElementAtOrDefault(1) ?? "";
                Engine.Frame();
                Input.key = "";
                break;
            case "wait": for (int i = 0; i < n; i++) Engine.Frame(); break;
            // These commands call the game's methods directly without running a frame, so anything
            // that reacts in Update shows only after a later wait, tap or drag.
            case "score": game.AddMainScore(n); break;
            case "coins": game.AddTotalCoin(n); break;
            case "gameover": GameOver.instance.ShowGameOver(); break;
            case "theme": ThemeManager.ChangeNextTheme(); break;
            case "rate": RateUs.instance.RateNow(); break;
            case "later": RateUs.instance.RateLater(); break;
            case "close": UnlockCharacterPopUp.instance.ClosePopUp(); break;
            default: return Commands;
        }
        return Status();
    }

    /// <summary>Presses on the object, moves dx pixels over ten frames, and releases.</summary>
    bool Press(string tag, int dx)
    {
        var target = GameObject.FindWithTag(tag);
        // FindWithTag skips inactive objects, so a hidden object counts as not found.
        if (target == null) return false;
        Input.mousePosition = camera.WorldToScreenPoint(target.transform.position);
        Input.mouseHeld = true;
        Engine.Frame();
        // With dx 0 there are no move frames, so a tap is only a press frame and a release frame.
        for (int i = 0; i < (dx == 0 ? 0 : 10); i++)
        {
            Input.mousePosition += new Vector3(dx / 10f, 0, 0);
            Engine.Frame();
        }
        Input.mouseHeld = false;
        Engine.Frame();
        return true;
    }

    public string Status()
    {
        string popUp = RateUs.instance.isRateUsPopedUp ? "rate-us" : UnlockCharacterPopUp.instance.isUnlockCharPopedUp ? "unlock-character" : "none";
        // The centre part is empty while ZoomByCollision.currentObject is null, and the buy part
        // appears only while the unlock button is active.
        return $"score {game.textScore.text} | coins {game.textCoin.text} | {game.textBestScore.text} | {game.textGameCount.text}"
            + $" | sound {(PlayerPrefsX.GetBool(GameKeys.kPrefSoundOn) ? "on" : "off")} | character {PlayerPrefs.GetInt(GameKeys.kPrefPlayerIndex)}"
            + $" | popup {popUp} | camera x {camera.transform.position.x:0.00} | centre {ZoomByCollision.currentObject?.tag}"
            + (game.buttonUnlock.activeSelf ? " | buy " + game.textPrice.GetComponent<TextMesh>().text : "");
    }

    public static void Main(string[] args)
    {
        // The first argument other than clear names the prefs file, playerprefs.txt by default,
        // and clear anywhere sets clearPref: "clear save.txt" opens save.txt with clearPref true.
        var scene = new ExampleScene(args.FirstOrDefault(a => a != "clear") ?? "playerprefs.txt", args.Contains("clear"));
        Console.WriteLine(Commands);
        Console.WriteLine(scene.Status());
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(scene.Run(line));
        PlayerPrefs.Save(); // Unity writes PlayerPrefs when the application quits
    }
}
