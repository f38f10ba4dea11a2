/*
 * Drives the game from a console: it makes the splash object, runs frames until the splash is
 * destroyed, stores the chosen character and mode in PlayerPrefs, builds the Game scene in code
 * and then reads commands line by line. A line "wait N" advances time. Any other line must name a
 * public method declared on UIManager or on its UseSkill; that method is called and followed by
 * one frame. After each handled line Show finds player, boss, wallet and spawner again by tag and
 * prints them with the UI texts. The loop ends at end of input or once Application.Quit has set
 * quitRequested.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: runs the splash, builds the Game scene as its scene file would, runs frames
/// and turns typed button names into the button calls.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame advances Time by this much times Time.timeScale, so "wait 1" runs 8 frames and a
    /// paused game gains no time.
    /// </summary>
    public const float FrameSeconds = 0.125f;

    public static void Main(string[] args)
    {
        spash splash = Splash();
        // The first frame runs Awake and Start of the splash, so Menu.activeSelf printed below
        // already shows what they did.
        Engine.Frame(FrameSeconds);
        // Taken after that first frame, so the printed lifetime counts from when the menu was
        // shown.
        float shown = Time.time;
        Console.WriteLine("splash, menu shown: " + splash.Menu.activeSelf + ", full screen: " + Screen.fullScreen);
        while (splash)
        {
            Engine.Frame(FrameSeconds);
        }
        Console.WriteLine("splash gone after " + (Time.time - shown) + " s");
        // Stored before BuildGame, which names the player object after this value; with no
        // arguments the defaults are ZXB and LevelMode.
        PlayerPrefs.SetString("Player", args.Length > 0 ? args[0] : "ZXB");
        PlayerPrefs.SetString("GameMode", args.Length > 1 ? args[1] : "LevelMode");
        UIManager ui = BuildGame();
        // A zero-length frame runs Awake and Start of every built component without moving
        // Time.time.
        Engine.Frame(0);
        Show(ui);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // DeclaredOnly leaves out inherited members such as GetComponent. The first behaviour
            // whose own type declares the trimmed name wins, so UIManager is preferred over
            // UseSkill when both declare it.
            MonoBehaviour target = new MonoBehaviour[] { ui, ui.GetComponent<UseSkill>() }.FirstOrDefault(b => b && b.GetType().GetMethod(line.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
            // "wait 0.3" gives Round(0.3 / 0.125) = Round(2.4) = 2 frames.
            if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), out float seconds))
            {
                for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++)
                {
                    Engine.Frame(FrameSeconds);
                }
            }
            else if (target)
            {
                // Invoke passes no arguments, so only a parameterless method can be called this
                // way.
                target.GetType().GetMethod(line.Trim()).Invoke(target, null);
                Engine.Frame(FrameSeconds);
            }
            else
            {
                Console.WriteLine("no such button or command here: " + line);
                // Skips Show, so a line that is not understood prints only this message.
                continue;
            }
            Show(ui);
        }
    }

    public static spash Splash()
    {
        spash splash = new GameObject("Splash").AddComponent<spash>();
        splash.Menu = new GameObject("Menu");
        // Starts hidden so the printout shows whether the splash turns it on.
        splash.Menu.SetActive(false);
        return splash;
    }

    public static UIManager BuildGame()
    {
        // Loading destroys every existing object, the splash and any earlier build included, so
        // calling this again gives a fresh scene.
        SceneManager.LoadScene("Game");
        GameObject player = Tagged(PlayerPrefs.GetString("Player"), "Player");
        PlayerGrow playerGrow = player.AddComponent<PlayerGrow>();
        (playerGrow.HP_max, playerGrow.ACK, playerGrow.Fang, playerGrow.HP_base, playerGrow.ACK_base, playerGrow.Fang_base, playerGrow.PlayerLevel) = (100, 10, 5, 2, 1, 1, 1);
        player.AddComponent<PlayerDataSaveAndLoad>();
        Tagged("Wuqi", "Wuqi").AddComponent<SkillManager>();
        Tagged("Main Camera", "MainCamera").AddComponent<MoneyManager>();
        // Three separate spawn points, all with the same name, at x = 4, -3 and 25.
        Tagged("CreatePoint", "CreatePoint").transform.position = new Vector3(4, 0, 0);
        Tagged("CreatePoint", "CreatePoint").transform.position = new Vector3(-3, 3, 0);
        Tagged("CreatePoint", "CreatePoint").transform.position = new Vector3(25, 0, 0);
        create spawner = Tagged("EnemyManager", "EnemyManager").AddComponent<create>();
        spawner.Map = Enumerable.Range(0, 5).Select(i => new GameObject("Map" + i)).ToArray();
        // LevelManager and the enemy and boss templates start inactive. FindWithTag skips inactive
        // objects, and Engine.Frame gives their behaviours no Start or Update until they are
        // activated.
        spawner.LevelManager = Tagged("LevelManager", "Untagged", false);
        spawner.m_Enemy = Tagged("Enemy", "enemy", false).transform;
        Enemy enemy = spawner.m_Enemy.gameObject.AddComponent<Enemy>();
        (enemy.HP, enemy.money, enemy.power) = (10, 5, 2);
        spawner.boss = Tagged("Boss", "Boss", false);
        Enemy boss = spawner.boss.AddComponent<Enemy>();
        (boss.HP, boss.money, boss.power) = (200, 100, 40);
        spawner.boss.AddComponent<BossBehavior>();
        (spawner.m_EnemyMax, spawner.m_EnemyTime) = (150, 2);
        UIManager ui = new GameObject("Canvas").AddComponent<UIManager>();
        ui.gameObject.AddComponent<UseSkill>();
        ui.PauseMenu = new GameObject("PauseMenu");
        ui.PlayerData = new GameObject("PlayerData");
        ui.PlayerImage = new Image();
        // Every public Text field gets an empty Text. Every Button gets a sprite named after its
        // field, so a character without icons of its own still shows "attack", "skill1" and so on.
        foreach (FieldInfo field in typeof(UIManager).GetFields())
        {
            if (field.FieldType == typeof(Text))
            {
                field.SetValue(ui, new Text());
            }
            if (field.FieldType == typeof(Button))
            {
                field.SetValue(ui, new Button { image = new Image { sprite = new Sprite { name = field.Name } } });
            }
        }
        // Icon arrays hold the ZXB entry first and the ZDL entry second.
        ui.ack = Sprites("J_ZXB", "J_ZDL");
        ui.sk1 = Sprites("U_ZXB", "U_ZDL");
        ui.sk2 = Sprites("I_ZXB", "I_ZDL");
        ui.sup = Sprites("Super_ZXB", "Super_ZDL");
        ui.PlayerSprite = Sprites("ZYF", "ZXX", "ZYD", "ZXB", "ZDL", "ZGL", "ZDC", "ZSQ");
        return ui;
    }

    private static GameObject Tagged(string name, string tag, bool active = true)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.SetActive(active);
        return gameObject;
    }

    private static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    private static void Show(UIManager ui)
    {
        Console.Write("scene " + SceneManager.GetActiveScene().name);
        // After a scene change destroys the canvas, ui converts to false and only the scene name
        // is printed.
        if (ui)
        {
            // The boss is null while inactive or after its death, which prints "none".
            GameObject player = GameObject.FindWithTag("Player"), boss = GameObject.FindWithTag("Boss");
            MoneyManager wallet = GameObject.FindWithTag("MainCamera").GetComponent<MoneyManager>();
            create spawner = GameObject.FindWithTag("EnemyManager").GetComponent<create>();
            Console.Write(", level " + string.Join(" ", new[] { ui.Level, ui.HPdata, ui.ACKdata, ui.FYLdata, ui.HPbase, ui.ACKbase, ui.FYLbase, ui.SaveTips }.Select(t => t.text)));
            Console.Write("\npause menu " + ui.PauseMenu.activeSelf + ", stats panel " + ui.PlayerData.activeSelf + " " + ui.PlayerImage.sprite?.name + ", icons " + string.Join(" ", new[] { ui.attack, ui.skill1, ui.skill2, ui.super }.Select(b => b.image.sprite.name)));
            Console.Write("\ntime scale " + Time.timeScale + ", money " + wallet.money + ", power " + wallet.power + ", kills " + player.GetComponent<PlayerGrow>().HuntCount + ", player x " + player.transform.position.x);
            // The map printed is the index of the first active Map entry, or -1 when none is
            // active.
            Console.Write(", enemies " + GameObject.FindGameObjectsWithTag("enemy").Length + ", boss " + (boss ? "HP " + boss.GetComponent<Enemy>().HP : "none") + ", map " + Array.FindIndex(spawner.Map, m => m.activeSelf) + ", LevelManager " + spawner.LevelManager.activeSelf);
        }
        Console.WriteLine();
    }
}
