// The game host: it plays the engine's part for the scripts of src/ on the engine's stand-in in stubs/. It
// builds the scenes by name, runs frames of 0.1 s and hands typed keys, clicks and contacts to the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns text commands into engine input and builds the scenes; every object it makes gets its name
/// as its tag, so a tag check on an object matches its name.
/// </summary>
public class Host
{
    /// <summary>
    /// Level i gets SawTags[i % 4] and FinishTags[i % 4], so level 5 has a saw tagged Saw2 and a
    /// finish tagged Finish_Level2, and the four names repeat every four levels.
    /// </summary>
    static readonly string[] SawTags = { "Saw", "Saw2", "Saw3", "Saw4" };
    static readonly string[] FinishTags = { "Finish", "Finish_Level2", "Finish_Level3", "Finish_Level4" };
    /// <summary>
    /// Filled by Panel while a scene is built and emptied at the start of each Build, so State
    /// lists only the current scene's panels, judged by activeSelf.
    /// </summary>
    readonly List<GameObject> panels = new List<GameObject>();

    /// <summary>
    /// One state line is printed before any input and one after each command; the loop ends when
    /// standard input ends.
    /// </summary>
    public static void Main()
    {
        var host = new Host();
        Console.WriteLine(host.State());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            host.Run(line);
            Console.WriteLine(host.State());
        }
    }

    public Host()
    {
        Engine.Reset(Build);
        // LoadScene only stores the name, and the zero-length frame then loads Menu, so the menu
        // is in place before the first command.
        SceneManager.LoadScene("Menu");
        Engine.Frame(0);
    }

    public void Run(string line)
    {
        // Runs of spaces are dropped, so "click  Level   2" gives rest "Level 2"; an empty line
        // has no first word and falls through to the help text.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
        switch (words.FirstOrDefault())
        {
            case "down":
            case "up":
                // The name must match a KeyCode member, case included; "down" presses the key and
                // "up" releases it, and a failed parse leaves the keys as they were.
                if (Enum.TryParse(rest, out KeyCode key))
                    Engine.Press(key, words[0] == "down");
                else
                    Console.WriteLine("no key " + rest);
                break;
            case "frame":
                // "frame" alone, or with a word that is no number, runs one frame; "frame 3" runs
                // three frames of 0.1 s, and 0 or a negative count runs none.
                for (int i = int.TryParse(rest, out int n) ? n : 1; i > 0; i--)
                    Engine.Frame(0.1f);
                break;
            case "click":
                // Find skips inactive objects, so a button under a hidden panel can't be clicked,
                // and Button.Click also does nothing while the button is disabled.
                if (Find(rest)?.GetComponent<Button>() is Button button)
                    button.Click();
                else
                    Console.WriteLine("no button " + rest);
                break;
            // Only exactly two names are taken, so an object whose name has a space can't be
            // touched; any other word count falls through to the help text.
            case "touch" when words.Length == 3:
                if (Find(words[1]) is GameObject a && Find(words[2]) is GameObject b)
                    Engine.Touch(a, b);
                else
                    Console.WriteLine("no object " + words[1] + " or " + words[2]);
                break;
            default:
                Console.WriteLine("commands: down KEY, up KEY, frame [N], click NAME, touch A B");
                break;
        }
    }

    /// <summary>
    /// Matches the exact name among objects active in their hierarchy only; every level has a child
    /// called Ground, so this returns the Ground of the one level that is shown.
    /// </summary>
    public GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// Unlike Find, Get and All also look at inactive objects, taking them in the order they were
    /// made.
    /// </summary>
    public T Get<T>() => All<T>().FirstOrDefault();

    IEnumerable<T> All<T>() => Engine.objects.Select(o => o.GetComponent<T>()).Where(c => c != null);

    public string State()
    {
        // PlayerPrefs gives 0 for a key never set, so a first run reports level 0 and ulevels 0.
        string s = $"{Engine.scene}: level {PlayerPrefs.GetInt("level")}, ulevels {PlayerPrefs.GetInt("ulevels")}, timeScale {Time.timeScale}, shown [{string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name))}]";
        if (Engine.scene == "Menu")
            return s + $", character State {Get<PlayerManager>().GetComponent<Animator>().GetInteger("State")}";
        if (Engine.scene == "Levels")
            return s + $", open [{string.Join(", ", All<Level>().Where(l => !l.Locked).Select(l => l.LeveLId))}]";
        // Any scene other than Menu and Levels is read as the gameplay scene; saw reads the first
        // active sawRotation, the one in the shown level, and prints nothing when there is none.
        var player = Get<PlayerManager1>();
        return s + $", player {(player.gameObject.activeSelf ? "" : "hidden ")}at {player.transform.position} scale {player.transform.localScale.x} State {player.GetComponent<Animator>().GetInteger("State")}, \"{player.cointext.text}\""
            + $", cameras {Get<CameraCtrl>().transform.position} {Get<camcntrl2>().transform.position}, saw {UnityEngine.Object.FindObjectOfType<sawRotation>()?.transform.eulerAngles.z}";
    }

    // The scenes, as the engine would load them; each object's tag is its name.
    void Build(string scene)
    {
        panels.Clear();
        if (scene == "Menu")
        {
            var menu = Add("Menu").AddComponent<MENUCTRL>();
            menu.helpinfo = Panel("Help panel");
            Add("Character").AddComponent<Animator>().gameObject.AddComponent<PlayerManager>();
            Button("Play", () => menu.LoadScene("Levels"));
            Button("Help", menu.OnHelp);
            // Close is a child of the help panel, so it can be clicked only while that panel is
            // shown.
            Button("Close", menu.OnMenu, menu.helpinfo);
            Button("Rate", menu.RateUs);
            Button("More", menu.MoreGames);
        }
        else if (scene == "Levels")
        {
            var manager = Add("LevelManager").AddComponent<LevelManager>();
            manager.gameObject.AddComponent<AudioSource>();
            manager.Click = new AudioClip { name = "Click" };
            for (int i = 0; i < 10; i++)
            {
                // A for loop's i is one variable shared by every turn, so each handler takes its
                // own copy; without it, every button would pass 10, the value i has once the loop
                // ends.
                int id = i;
                var button = Button("Level " + id, () => manager.LevelToLoad(id));
                // Starts disabled, so Click does nothing until something enables it; the Lock
                // child added below is what the tests read to tell a locked level.
                button.enabled = false;
                var level = button.gameObject.AddComponent<Level>();
                level.LeveLId = id;
                level.xLock = Add("Lock", button.gameObject);
            }
            Button("Back", manager.back);
        }
        else if (scene == "GameplayComplete")
        {
            var game = Add("GameManager").AddComponent<GameManager>();
            game.pausepanel = Panel("Pause panel");
            game.completepanel = Panel("Complete panel");
            game.failedpanel = Panel("Failed panel");
            game.gameovertext = Panel("Game over text");
            // Like Close, these three buttons sit under their panels and can be clicked only while
            // that panel is shown.
            Button("Resume", game.Resume, game.pausepanel);
            Button("Next", game.OnNext, game.completepanel);
            Button("Restart", game.Restart, game.failedpanel);
            game.Levels = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                var level = game.Levels[i] = Add("Level " + i);
                // All ten levels start hidden, and through activeInHierarchy their children count
                // as inactive until their level is shown.
                level.SetActive(false);
                // Positions are local to the level: ground one unit down, then along x the ring at
                // 2, crate at 4, saw at 6 and finish at 10.
                Add("Ground", level, new Vector3(0, -1, 0));
                Add("Crate", level, new Vector3(4, 0, 0));
                var ring = Add("Ring", level, new Vector3(2, 0, 0)).AddComponent<Collider2D>();
                ring.isTrigger = true;
                Add(SawTags[i % 4], level, new Vector3(6, 0, 0)).AddComponent<sawRotation>();
                Add(FinishTags[i % 4], level, new Vector3(10, 0, 0));
            }

            var player = Add("Player").AddComponent<PlayerManager1>();
            player.gameObject.AddComponent<Animator>();
            player.gameObject.AddComponent<Rigidbody2D>();
            // The stub Transform scales this offset by the player's localScale, so FirePos lies at
            // +0.5 while the player faces right and at -0.5 once its x scale is -1.
            Add("FirePos", player.gameObject, new Vector3(0.5f, 0, 0));
            player.speedX = 5;
            player.jumpspeedY = 300;
            player.jump2speedY = 200;
            player.DelayBeforeDoubleJump = 0.25f;
            player.cointext = Add("Coins").AddComponent<Text>();
            player.JumpSound = Sound("JumpSound");
            player.CoinSound = Sound("CoinSound");
            player.FireSound = Sound("FireSound");
            player.yahuu = new AudioClip { name = "Jump" };
            player.chin = new AudioClip { name = "Coin" };
            player.thaa = new AudioClip { name = "Fire" };
            // The two prefabs differ only in name and in speed: -10 or 10 along x.
            player.LeftBullet = Bullet("LeftBullet", -10);
            player.RightBullet = Bullet("RightBullet", 10);

            // Both cameras start at depth -10, and the tests expect that depth kept while they
            // follow the player.
            var camera = Add("Camera", null, new Vector3(0, 0, -10)).AddComponent<CameraCtrl>();
            camera.player = player.transform;
            var camera2 = Add("Camera2", null, new Vector3(0, 0, -10)).AddComponent<camcntrl2>();
            camera2.player = player.transform;
            camera2.yOffset = 1;

            Button("Pause", game.Pause);
            Button("Home", game.Home);
            Button("Rate", game.RateUs);
            Button("More", game.MoreGames);
            Button("Menu", player.Tomenu);
            Button("Left", player.walkLeft);
            Button("Right", player.walkRight);
            Button("Stop", player.StopMoving);
            Button("Jump", player.jump);
            Button("Fire", player.Fire);
        }
        else
            Debug.Log("no scene " + scene);
    }

    static GameObject Add(string name, GameObject parent = null, Vector3 position = default)
    {
        // Parent null leaves the object at the root; the position is local, so for a child it is
        // an offset from the parent.
        var o = new GameObject(name) { tag = name };
        o.transform.SetParent(parent?.transform);
        o.transform.localPosition = position;
        return o;
    }

    GameObject Panel(string name)
    {
        var panel = Add(name);
        // Every panel starts hidden and is registered so that State can report when it is shown.
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }

    static Button Button(string name, Action onClick, GameObject parent = null)
    {
        var button = Add(name, parent).AddComponent<Button>();
        // Replaces any earlier handler instead of adding to it.
        button.onClick = onClick;
        return button;
    }

    static GameObject Sound(string name)
    {
        var o = Add(name);
        o.AddComponent<AudioSource>();
        return o;
    }

    // A prefab: kept inactive, out of play; Instantiate makes the active copies.
    static GameObject Bullet(string name, float speed)
    {
        var o = Add(name);
        o.SetActive(false);
        // With Delay 2 the tests find a fired bullet still present after 1 s and gone by 2.2 s.
        o.AddComponent<BulletCtrl>().speed = new Vector2(speed, 0);
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<DestroyWithDelay>().Delay = 2;
        return o;
    }
}
