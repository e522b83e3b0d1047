// The start: does the engine's part for one round of either duel in a terminal. It builds the scene
// in code, runs the stand-in's frame loop at real pace and hands W and P to its Input.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes, built as the engine would load them. Each returns the poses of its two sides.
/// </summary>
public static class Scenes
{
    public static GameObject[][] Single()
    {
        Managers<GameManager>();
        GameObject[] player = Fighter<PlayerController>("Player");
        EnemyController enemy = new GameObject("Enemy").AddComponent<EnemyController>();
        GameObject[] poses = Poses();
        enemy.enemyIdle = poses[0];
        enemy.enemyClash = poses[1];
        enemy.enemyWin = poses[2];
        enemy.enemyDeath = poses[3];
        return new[] { player, poses };
    }

    public static GameObject[][] Versus()
    {
        Managers<GameManager2>();
        return new[] { Fighter<PlayerController1>("Player 1"), Fighter<PlayerController2>("Player 2") };
    }

    static void Managers<T>() where T : MonoBehaviour, new()
    {
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<T>();
        managers.AddComponent<SaveStorage>();
        managers.AddComponent<AudioManager>().sounds = new[] { Sound("playerDeath1"), Sound("playerDeath2") };
    }

    static Sounds Sound(string name) => new Sounds { name = name, clip = new AudioClip(name), pitch = 1f, volume = 1f };

    static GameObject[] Poses() => new[] { new GameObject("Idle"), new GameObject("Clash"), new GameObject("Win"), new GameObject("Death") };

    // The three player controllers have the same fields but no common type.
    static GameObject[] Fighter<T>(string name) where T : MonoBehaviour, new()
    {
        dynamic fighter = new GameObject(name).AddComponent<T>();
        GameObject[] poses = Poses();
        fighter.playerIdle = poses[0];
        fighter.playerClash = poses[1];
        fighter.playerWin = poses[2];
        fighter.playerDeath = poses[3];
        fighter.minDeathForceX = 2f;
        fighter.maxDeathForceX = 5f;
        fighter.minDeathForceY = 3f;
        fighter.maxDeathForceY = 6f;
        return poses;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        bool versus = args.Length > 0 && args[0] == "versus";
        GameObject[][] sides = versus ? Scenes.Versus() : Scenes.Single();
        string[] labels = versus ? new[] { "p1", "p2" } : new[] { "player", "enemy" };
        DuelManager manager = Object.FindFirstObjectByType<DuelManager>();
        dynamic[] humans = versus
            ? new dynamic[] { Object.FindFirstObjectByType<PlayerController1>(), Object.FindFirstObjectByType<PlayerController2>() }
            : new dynamic[] { Object.FindFirstObjectByType<PlayerController>() };
        Console.WriteLine(versus
            ? "Player one: W, player two: P. Press after the signal (IN_ROUND); answer a strike at once to clash, then mash."
            : "Press W after the signal (IN_ROUND), before the enemy strikes; answer its strike at once to clash, then mash W.");

        // Keys typed before the scene started (during the build, say) are not the round's.
        while (Console.KeyAvailable)
        {
            Console.ReadKey(true);
        }
        Stopwatch clock = Stopwatch.StartNew();
        string shown = null;
        bool clashed = false;
        do
        {
            Thread.Sleep(16);
            while (Console.KeyAvailable)
            {
                ConsoleKey key = Console.ReadKey(true).Key;
                if (key == ConsoleKey.W || key == ConsoleKey.P)
                {
                    Engine.Press(key == ConsoleKey.W ? KeyCode.W : KeyCode.P);
                }
            }
            Engine.RunFrame((float)clock.Elapsed.TotalSeconds - Time.time);
            clashed |= manager.isClashing;
            string line = manager.state + (manager.isClashing ? " CLASH" : "") + "  "
                + string.Join("  ", labels.Select((label, i) => label + ": " + string.Join("+", sides[i].Where(p => p.activeSelf).Select(p => p.name))));
            if (line != shown)
            {
                Console.WriteLine($"{Time.time:0.00}s {shown = line}");
            }
        } while (manager.inputAccepted || manager.isClashing);
        // One more frame, for what the scripts do a frame after the result (the save).
        Engine.RunFrame(1f / 60);

        for (int i = 0; i < humans.Length; i++)
        {
            if (humans[i].playerClickTime >= 0f)
            {
                Console.WriteLine($"{labels[i]} reaction: {humans[i].playerClickTime:0.000}s");
            }
            if (clashed)
            {
                Console.WriteLine($"{labels[i]} clash taps: {humans[i].clashCounter}");
            }
        }
        Console.WriteLine($"Records: wins {GameStats.wins}, losses {GameStats.losses}, best reaction {GameStats.bestReaction:0.000}s, best clash {GameStats.bestClash}");
    }
}
