// The host's part: builds each scene's objects in code as the Inspector would set them,
// and runs standard input's commands (see README.md) against the engine stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The order is the build order: Load(0) starts at Splash, and a name's index here is what
        // load and the game's scene loading use.
        Engine.scenes = new[] { "Splash", "Intro", "Storage", "MainLevel" };
        Engine.build = Build;
        Engine.Load(0);
        // Runs until input ends, when ReadLine gives null; each line is one command.
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    public static void Run(string line)
    {
        // Extra spaces are dropped, so an empty line leaves no word and w[0] throws, which the
        // catch below prints like any other bad command.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "wait":
                    // Runs that many frames of 0.02 s each; a count of 0 or less runs none.
                    for (int i = int.Parse(w[1]); i > 0; i--)
                        Engine.Frame();
                    break;
                case "press":
                    // One frame with the key down; the key is down for that frame alone.
                    Engine.Frame(w[1]);
                    break;
                case "axis":
                    Engine.axes[w[1]] = float.Parse(w[2]);
                    break;
                case "touch":
                case "bump":
                    // Both objects are found before the frame, so a missing one costs no frame;
                    // inside it the contact comes after the physics step and before Update, and
                    // each side hears of the other.
                    GameObject a = Find(w[1]), b = Find(w[2]);
                    Engine.Frame(null, () =>
                    {
                        Meet(a, b, w[0]);
                        Meet(b, a, w[0]);
                    });
                    break;
                case "move":
                    Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
                    break;
                case "show":
                    // Unlike Find, this lists every object of the name, inactive ones and ones
                    // with no collider too.
                    List<GameObject> shown = Engine.objects.FindAll(o => o.name == w[1]);
                    if (shown.Count == 0)
                        throw new Exception("there is no " + w[1]);
                    foreach (GameObject o in shown)
                        Show(o);
                    break;
                case "load":
                    // Loads at once, not at the end of a frame as the game's own loading does.
                    Engine.Load(Array.IndexOf(Engine.scenes, w[1]));
                    break;
                default:
                    throw new Exception("no such command");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"'{line}': {e.Message}");
        }
    }

    // an active object of that name that can meet others
    static GameObject Find(string name)
    {
        // The collider check tells a boon from a bar: MainLevel's Life boon and the Player's Life
        // bar share a name, but only the boon has a collider.
        return Engine.objects.Find(o => o.name == name && o.activeSelf && o.GetComponent<Collider2D>() != null) ?? throw new Exception(name + " is not there");
    }

    static void Meet(GameObject a, GameObject b, string how)
    {
        // A touch reaches trigger handlers with the other's collider; a bump reaches collision
        // handlers with a Collision2D naming the other object.
        if (how == "touch")
            a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        else
            a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
    }

    static void Show(GameObject o)
    {
        Console.WriteLine($"{o.name} active {o.activeSelf} position {o.transform.position}");
        foreach (Component c in o.GetComponents<Component>())
        {
            string values = "";
            // Only public fields the component's own class declares, so inherited ones such as
            // gameObject are left out.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                object v = f.GetValue(c);
                // A clip shows by name, a dictionary such as the Animator's parameters as bare key
                // and value pairs, numbers, text, flags, vectors and colours as they print; null
                // and other fields are skipped.
                if (v is AudioClip clip)
                    values += $" {f.Name} {clip.name}";
                else if (v is IDictionary parameters)
                    foreach (DictionaryEntry p in parameters)
                        values += $" {p.Key} {p.Value}";
                else if (v is IConvertible || v is Vector2 || v is Vector3 || v is Color)
                    values += $" {f.Name} {v}";
            }
            Console.WriteLine("  " + c.GetType().Name + values);
        }
    }

    /// <summary>
    /// Called by Engine.Load on the emptied list; a scene not matched here builds nothing.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "Splash")
            new GameObject("Splash").AddComponent<KillIntro>();
        if (scene == "Intro")
        {
            Player().AddComponent<IntroScript>();
            Make("LevelLoader", "LevelLoader", 10, 0);
        }
        if (scene == "Storage")
        {
            GameObject dialogue = new GameObject("Dialogue");
            dialogue.AddComponent<Text>().text = "Eugene: Who are you?";
            dialogue.AddComponent<AudioSource>();
            dialogue.AddComponent<StorageScript>().eugeneSounds = Clips("eugene", 7);
        }
        if (scene == "MainLevel")
            MainLevel();
    }

    static void MainLevel()
    {
        Player();
        GameObject ground = Make("Ground", "Untagged", 0, -1);
        ground.layer = LayerMask.NameToLayer("Ground");
        // Widened to 100, the box spans x -50 to 50 and y -1.5 to -0.5, so the Player's ground
        // check, 0.6 below a player at y 0, lies inside it.
        ground.GetComponent<BoxCollider2D>().size = new Vector2(100, 1);
        Make("Mana", "Mana", 3, 0).AddComponent<RegenScript>().healAmnt = 20;
        Make("Life", "Life", 4, 0).AddComponent<RegenScript>().healAmnt = 20;
        Make("Weapon", "Weapon", 5, 0);
        Make("Enemy", "Enemy", 6, 0);
        Make("Pit", "uDunGoofed", 7, -5);
        Make("Spikes", "Untagged", 8, 0).AddComponent<SpikeScript>();
        Image gotIt = new GameObject("GotIt").AddComponent<Image>();
        gotIt.color = new Color(0.2f, 0.2f, 0.2f, 1);
        Make("Collectible", "BigCollectible", 9, 0).AddComponent<CollectScript>().gotIt = gotIt;
        GameObject note = new GameObject("Note");
        // The note starts hidden and has no collider, so Find cannot reach it, only show.
        note.SetActive(false);
        Make("Trunk", "Untagged", 11, 0).AddComponent<TrunkScript>().note = note;
        Make("Nut", "Nut", 12, 0);
        GameObject birch = Make("Birch", "Untagged", 13, 0);
        birch.AddComponent<BirchScript>();
        birch.AddComponent<Rigidbody2D>();
        Make("Thorn", "Thorn", 14, 0);

        GameObject music = new GameObject("Music");
        MainLevelMusicManager manager = music.AddComponent<MainLevelMusicManager>();
        manager.musicSource = music.AddComponent<AudioSource>();
        manager.intro = Clip("intro", 3);
        manager.loop = Clip("loop", 20);

        GameObject boss = new GameObject("Boss");
        boss.AddComponent<Text>().text = "Necromancer: So the wizard sent a boy.";
        boss.AddComponent<AudioSource>();
        boss.AddComponent<SlowTextScript>().bossSounds = Clips("boss", 8);
    }

    // the same Player for Intro and MainLevel
    static GameObject Player()
    {
        GameObject player = Make("Player", "Player", 0, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<KillScript>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.danielSounds = Clips("daniel", 4);
        controller.lifeAmount = 100;
        controller.manaAmount = 50;
        // These bars are separate objects named Life and Mana with no collider, apart from the
        // boons of the same names.
        controller.Life = new GameObject("Life").AddComponent<Image>();
        controller.Mana = new GameObject("Mana").AddComponent<Image>();
        controller.groundCheck = new GameObject("GroundCheck").transform;
        controller.groundCheck.parent = player.transform;
        controller.groundCheck.localPosition = new Vector3(0, -0.6f, 0);
        return player;
    }

    static GameObject Make(string name, string tag, float x, float y)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, 0);
        // Every object made here gets a 1 by 1 box, which is what lets Find and the touch and bump
        // commands reach it.
        o.AddComponent<BoxCollider2D>();
        return o;
    }

    static AudioClip[] Clips(string name, int count)
    {
        // Names end in the index from 0: Clips("boss", 8) gives boss0 to boss7, each one second
        // long.
        return Enumerable.Range(0, count).Select(i => Clip(name + i, 1)).ToArray();
    }

    static AudioClip Clip(string name, int seconds)
    {
        // Mono at 44100 samples a second, so the length comes back as the seconds given:
        // Clip("intro", 3) is 132300 samples, 3 seconds.
        return AudioClip.Create(name, seconds * 44100, 1, 44100, false);
    }
}
