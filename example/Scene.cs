// The host's part that Unity plays: builds the scene the scripts expect, with the references and the
// buttons' wiring that Unity keeps in it, runs frames and takes typed commands. No game logic here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Kept as fields because the button lambdas and Command read them later, at click time, not
    /// when the lambda is made.
    /// </summary>
    public GameObject root, startMenu, settings, rank, loading, game, world, player, revive;
    public List<GameObject> opponents = new List<GameObject>();
    /// <summary>
    /// Each name becomes one entry under "Ranks", so "tap Gold_One" reaches that entry's child
    /// button.
    /// </summary>
    public static readonly string[] ranks = { "Bronze_One", "Bronze_Two", "Silver_One", "Silver_Two", "Gold_One", "Gold_Two", "Platinum_One", "Platinum_Two", "Master_One", "Master_Two", "Challenger_One", "Challenger_Two" };
    /// <summary>
    /// Names for the star images and rank tips: the start menu uses the first three, the rank
    /// screen all five.
    /// </summary>
    static readonly string[] digits = { "One", "Two", "Three", "Four", "Five" };

    public Scene()
    {
        // Deactivates and destroys whatever an earlier Scene built, and drops its coroutines and
        // contacts, so a new Scene starts from an empty engine.
        Engine.Clear();
        root = new GameObject("Scene");
        root.SetActive(false); // the scripts wake once everything is wired, as when Unity loads a scene
        GameObject camera = Make("Main Camera", root);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraFllow fllow = camera.AddComponent<CameraFllow>();
        fllow.enabled = false;
        Make("EasyTouch", root).AddComponent<HedgehogTeam.EasyTouch.EasyTouch>();

        startMenu = Make("Start menu", root);
        StartMenu menu = startMenu.AddComponent<StartMenu>();
        menu.star = Make("star", startMenu);
        menu.star.AddComponent<GridLayoutGroup>();
        // Three star images, "One" to "Three", laid out by the grid.
        foreach (string digit in digits.Take(3))
        {
            Img(digit, menu.star);
        }
        menu.LockImage = Img("LockImage", startMenu);
        menu.icon = Img("icon", startMenu);
        menu.DailyStarBtn = Btn("DailyStar", startMenu, menu.DailyStarClick);
        menu.inputField = Make("Name", startMenu).AddComponent<InputField>();
        menu.playBtn = Btn("Play", startMenu, () => { startMenu.SetActive(false); player.SetActive(true); loading.SetActive(true); });
        menu.probation = Btn("Try", startMenu, menu.ProbationClick).gameObject;
        Btn("Left", startMenu, menu.button_left);
        Btn("Right", startMenu, menu.button_right);
        menu.Character = Make("Character", startMenu);
        menu.Character.AddComponent<SpriteRenderer>();
        // settings and rank are still null here, but the lambda reads the fields only when
        // clicked, after the constructor has assigned them.
        Btn("Settings", startMenu, () => Switch(startMenu, settings));
        Btn("Rank", startMenu, () => Switch(startMenu, rank));
        Btn("Map1", startMenu, () => MapControl.ShowMap(0));
        Btn("Map2", startMenu, () => MapControl.ShowMap(1));

        settings = Make("Settings", root, false);
        Setting setting = settings.AddComponent<Setting>();
        ToggleChange toggles = settings.AddComponent<ToggleChange>();
        toggles.shakeToggle = Make("Shake", settings).AddComponent<Toggle>();
        toggles.soundToggle = Make("Sound", settings).AddComponent<Toggle>();
        Btn("Skin", settings, setting.SkinClick);
        // canvasManagement is set near the end of the constructor; the lambda reads it on click,
        // so this order is fine.
        Btn("Back", settings, () => setting.canvasManagement.SettingToBegin());

        rank = Make("Rank", root, false);
        RankScript rankScript = rank.AddComponent<RankScript>();
        rankScript.grade = Img("grade", rank);
        rankScript.star = Make("star", rank);
        rankScript.starManage = Make("starManage", rankScript.star);
        rankScript.starManage.AddComponent<GridLayoutGroup>();
        GameObject[] tips = new GameObject[5];
        // Tip i is named after digits[i] and holds i + 1 number images, so "Three_tip" holds
        // num_One, num_Two and num_Three; every tip starts hidden.
        for (int i = 0; i < 5; i++)
        {
            Img(digits[i], rankScript.starManage);
            tips[i] = Make(digits[i] + "_tip", rank, false);
            foreach (string digit in digits.Take(i + 1))
            {
                Img("num_" + digit, tips[i]);
            }
        }
        (rankScript.Show_one, rankScript.Show_two, rankScript.Show_three, rankScript.Show_four, rankScript.Show_five) = (tips[0], tips[1], tips[2], tips[3], tips[4]);
        rankScript.Rank = Make("Ranks", rank);
        foreach (string name in ranks)
        {
            GameObject entry = Make(name, rankScript.Rank);
            // Alpha 0 makes the entry's image invisible, and because the colour is not white, Show
            // prints it.
            Img("Image", entry).color = new Color(1, 1, 1, 0);
            // The button is a child named "Button", which is why Tap also accepts objects that
            // have such a child.
            Btn("Button", entry, rankScript.Click);
        }
        Btn("Back", rank, () => Switch(rank, startMenu));

        game = Make("Game", root, false);
        GameScene gameScene = game.AddComponent<GameScene>();
        gameScene.timecount = Img("countdown", game);
        gameScene.handImage = Img("hand", game);
        GameObject scoreOne = Img("Score_One", game).gameObject;
        GameObject scoreTwo = Make("Score_Two", game, false);
        Img("One", scoreTwo);
        Img("Two", scoreTwo);
        Image kill = Img("Kill", game);
        // Panel puts its object under game, so game must be assigned first.
        gameScene.win = Panel("Win");
        gameScene.lose = Panel("Lose");
        revive = Make("Resurrection", game, false);
        Btn("Revive", revive, gameScene.resurclick);

        world = Make("World", root);
        GameObject maps = Make("Maps", world);
        maps.AddComponent<MapControl>().map = maps;
        for (int m = 0; m < 2; m++)
        {
            GameObject arena = Make("Arena" + (m + 1), maps, false);
            GameObject point = Make("point", arena);
            for (int i = 0; i < 9; i++) // nine anchors on a ring, clear of the player's place at the bottom
            {
                // Nine steps of 40 degrees make a full turn: anchor1 sits at 90 degrees, so with
                // radius 3 in Arena1 it is at (0, 3); Arena2 uses radius 5.
                double angle = (90 + 40 * i) * Math.PI / 180;
                Make("anchor" + (i + 1), point).transform.position = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0) * (3 + 2 * m);
            }
            GameObject stage = Make("stage", arena);
            stage.tag = "stage";
            // Each arena's ground is a circle of radius 6 on an object tagged "stage".
            CircleCollider2D ground = stage.AddComponent<CircleCollider2D>();
            ground.isTrigger = true;
            ground.radius = 6;
        }

        player = Make("Player", world, false);
        player.tag = "Player";
        // Starts below the centre at z -1; Character.init records this position the first time,
        // and disactive later returns to it.
        player.transform.position = new Vector3(0.1f, -4.6f, -1);
        Body(player);
        player.AddComponent<AudioSource>();
        Make("Arrow", player).AddComponent<SpriteRenderer>();
        PlayerCntroller controller = player.AddComponent<PlayerCntroller>();
        (controller.win, controller.lose, controller.Resurobject) = (gameScene.win, gameScene.lose, revive);
        (controller.Score_One, controller.Score_Two, controller.killImage) = (scoreOne, scoreTwo, kill);
        // The chained assignment gives the same player object to GameScene and to both result
        // panels.
        gameScene.Player = gameScene.win.GetComponent<LoseOrWin>().player = gameScene.lose.GetComponent<LoseOrWin>().player = player;
        fllow.player = player.transform;

        GameObject others = Make("Opponents", world);
        GameObject names = Make("Names", world);
        // Nine opponents, Opponent1 to Opponent9, each with an inactive name label "1" to "9"
        // whose NameFllow points at it.
        for (int i = 1; i <= 9; i++)
        {
            GameObject opponent = Make("Opponent" + i, others, false);
            opponent.tag = "Player";
            Body(opponent);
            opponent.AddComponent<TrailRenderer>();
            opponent.AddComponent<AIController>();
            opponent.AddComponent<MoveBetween>().enabled = false; // AIController starts it with the round
            // The play-again button in Panel deactivates every object in this list.
            opponents.Add(opponent);
            GameObject label = Make(i.ToString(), names, false);
            label.AddComponent<SpriteRenderer>();
            label.AddComponent<NameFllow>().fllow = opponent;
        }

        loading = Make("Loading", root, false);
        Loading load = loading.AddComponent<Loading>();
        CanvasManagement canvas = loading.AddComponent<CanvasManagement>();
        (canvas.begin, canvas.setting, canvas.loading, canvas.game) = (startMenu, settings, loading, game);
        (load.slider, load.playerNumber) = (Img("bar", loading), Img("count", loading));
        (load.OtherPlayers, load.OtherPlayerName, load.player, load.canvasManagement) = (others, names, player, canvas);
        setting.canvasManagement = canvas;

        // Activating the root wakes the scripts; the one frame after it gives each enabled script
        // its Start and first Update.
        root.SetActive(true);
        Engine.Frame();
    }

    /// <summary>
    /// The object's own active flag is set after parenting; Active follows that flag and skips the
    /// whole subtree of an inactive object.
    /// </summary>
    GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    Image Img(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    Button Btn(string name, GameObject parent, Action click)
    {
        // The button shares its object with an Image, so Show prints both its sprite and its
        // [button] mark.
        Button button = Img(name, parent).gameObject.AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    static void Switch(GameObject from, GameObject to)
    {
        from.SetActive(false);
        to.SetActive(true);
    }

    // A win or lose panel; its play-again button closes the round and opens the start menu.
    GameObject Panel(string name)
    {
        GameObject panel = Make(name, game, false);
        LoseOrWin results = panel.AddComponent<LoseOrWin>();
        results.Score_One = Img("Score_One", panel).gameObject;
        results.Score_Two = Make("Score_Two", panel, false);
        Img("One", results.Score_Two);
        Img("Two", results.Score_Two);
        results.killImage = Img("Kill", panel);
        results.playbtn = Btn("Again", panel, () =>
        {
            game.SetActive(false);
            player.SetActive(false);
            opponents.ForEach(o => o.SetActive(false));
            startMenu.SetActive(true);
        }).gameObject;
        results.playbtn.AddComponent<Animator>().enabled = false;
        results.doublebtn = Btn("Double", panel, results.scoredoubleClick).gameObject;
        return panel;
    }

    void Body(GameObject character)
    {
        character.AddComponent<SpriteRenderer>();
        character.AddComponent<Rigidbody2D>();
        character.AddComponent<CircleCollider2D>();
        GameObject shadow = Make("Shadow", character);
        shadow.AddComponent<SpriteRenderer>();
        shadow.AddComponent<ShadowSynchronization>();
    }

    /// <summary>
    /// Depth-first, parent before children; a branch stops at the first object whose own flag is
    /// off, so the children of a closed screen never appear even when their flags are on.
    /// </summary>
    public static IEnumerable<GameObject> Active(GameObject go)
    {
        if (!go.activeSelf)
        {
            yield break;
        }
        yield return go;
        foreach (Transform child in go.transform)
        {
            foreach (GameObject active in Active(child.gameObject))
            {
                yield return active;
            }
        }
    }

    public void Command(string line, TextWriter output)
    {
        // Splits at most once, so "swipe 30 -20" gives the command "swipe" and the argument "30
        // -20"; a blank line gives no words, and FirstOrDefault yields null.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // Words that do not parse become NaN, which the swipe and wait guards reject; such
        // commands fall through to the default message.
        float[] numbers = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float x) ? x : float.NaN).ToArray();
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "tap":
                Tap(argument, output);
                break;
            case "type":
                // Takes the first input field on an open screen, in Active's order, and fires
                // onEndEdit as if typing had finished.
                InputField field = Active(root).Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null);
                if (field == null)
                {
                    output.WriteLine("no name field is open");
                    return;
                }
                field.text = argument;
                field.onEndEdit.Invoke(argument);
                Engine.Run(0.1f);
                break;
            // Needs exactly two numbers; for example, "swipe 100" goes to the default message.
            case "swipe" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Input.mouseHeld = true;
                for (int i = 0; i <= 5; i++) // pressed at the screen's centre, dragged over five frames
                {
                    // With "swipe 100 0", x moves from the centre by 0, 20, 40, 60, 80 and 100
                    // over six frames. The first frame marks the press, and the later ones drag
                    // past EasyTouch's 10-pixel threshold.
                    Input.mousePosition = new Vector3(Camera.screenWidth / 2 + numbers[0] * i / 5, Camera.screenHeight / 2 + numbers[1] * i / 5, 0);
                    Engine.Frame();
                }
                Input.mouseHeld = false;
                // One frame after release lets EasyTouch see the button up and raise On_SwipeEnd.
                Engine.Frame();
                break;
            // Needs one number of at least zero; NaN fails the comparison.
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                Engine.Run(numbers[0]);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + line.Trim() + " (tap NAME, type TEXT, swipe DX DY, wait SECONDS, show)");
                break;
        }
    }

    void Tap(string name, TextWriter output)
    {
        // Matches by exact name among open objects that have a Button, a Toggle or a child called
        // "Button" (the rank entries); the first match in Active's order wins.
        GameObject target = Active(root).FirstOrDefault(o => o.name == name && (o.GetComponent<Button>() || o.GetComponent<Toggle>() || o.transform.Find("Button")));
        if (target == null)
        {
            output.WriteLine("nothing named " + name + " to tap on an open screen");
            return;
        }
        Toggle toggle = target.GetComponent<Toggle>();
        Button button = target.GetComponent<Button>() ?? target.transform.Find("Button")?.GetComponent<Button>();
        // A toggle flips its state; a button that is not interactable is ignored, yet time still
        // runs.
        if (toggle)
        {
            toggle.isOn = !toggle.isOn;
        }
        else if (button.interactable)
        {
            // Handlers that read EventSystem.current see the tapped button as selected.
            EventSystem.current.currentSelectedGameObject = button.gameObject;
            button.onClick.Invoke();
        }
        // Run steps 0.02-second frames while t < seconds - 0.0001, so 0.1 seconds gives five
        // frames.
        Engine.Run(0.1f);
    }

    void Show(TextWriter output)
    {
        // Skip(1) leaves out the root itself, which has no parent for Depth to climb.
        foreach (GameObject go in Active(root).Skip(1))
        {
            string line = new string(' ', Depth(go) * 2) + go.name;
            // An Image's sprite comes first, then a SpriteRenderer's; the colour defaults to
            // white, and white is never printed.
            Sprite sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
            Color color = go.GetComponent<Image>()?.color ?? go.GetComponent<SpriteRenderer>()?.color ?? Color.white;
            line += sprite ? " sprite=" + sprite.name : "";
            line += !color.Equals(Color.white) ? " color=" + color : "";
            // Fill is printed only when below 1, with one decimal, such as fill=0.4.
            line += go.GetComponent<Image>() && go.GetComponent<Image>().fillAmount < 1 ? " fill=" + go.GetComponent<Image>().fillAmount.ToString("0.0", CultureInfo.InvariantCulture) : "";
            line += go.GetComponent<Button>() ? (go.GetComponent<Button>().interactable ? " [button]" : " [button, not interactable]") : "";
            line += go.GetComponent<Toggle>() ? (go.GetComponent<Toggle>().isOn ? " [on]" : " [off]") : "";
            line += go.GetComponent<InputField>() ? " text=\"" + go.GetComponent<InputField>().text + "\"" : "";
            Character character = go.GetComponent<Character>();
            // Characters, meaning the player and the opponents, add their 2D position, numsize and
            // whether they are dead.
            line += character ? $" at {(Vector2)go.transform.position} size {character.numsize}{(character.isDead ? " dead" : "")}" : "";
            // Map anchors sit under a "point" object, so this prints where each one lies.
            line += go.transform.parent.name == "point" ? $" at {(Vector2)go.transform.position}" : "";
            output.WriteLine(line);
        }
        // Stars, rank and wins come from PlayerPrefs; the rank is the highest tier whose star
        // threshold the total reaches.
        output.WriteLine($"stars: {Tool.GetDataInt()}, rank: {Tool.GetDataString()}, wins: {PlayerPrefs.GetInt("win", 0)}");
    }

    static int Depth(GameObject go)
    {
        // Direct children of the root give 0, so "Start menu" prints flush left, "star" under it
        // is indented by 2 spaces, and rank's "starManage" by 4.
        return go.transform.parent.parent == null ? 0 : 1 + Depth(go.transform.parent.gameObject);
    }
}
