// The tests' helpers: one ranking server for all tests, and the host started as a player starts
// the program, driven by the same commands a player's touches make.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection : ICollectionFixture<Game> { }

public class Game : IDisposable
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".txt");
    public static GameServer.Server Server;

    public Game()
    {
        Server = GameServer.Server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
        Host.Speed = 6;
        // Server replies come on pool threads while the test thread runs the frames.
        System.Threading.ThreadPool.SetMinThreads(16, 16);
    }

    public void Dispose()
    {
        Server.Stop();
        File.Delete(Prefs);
    }

    /// <summary>The program's first start on this device: nothing saved.</summary>
    public static void FirstStart()
    {
        File.Delete(Prefs);
        Restart();
    }

    /// <summary>Another start of the program: the game's statics begin anew, as in a new process.</summary>
    public static void Restart()
    {
        NextStageSingleton.GetInstance().ResetCurrentStageNum();
        StageNameSingleton.GetInstance().setStageName("Stage1");
        StageNameSingleton.GetInstance().setStageNum(0);
        Host.Start();
    }

    public static string Run(params string[] commands)
    {
        StringBuilder output = new StringBuilder();
        foreach (string command in commands) output.Append(Host.Run(command));
        // A fault in a script is logged as Unity logs it; none may happen.
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Error:"));
        return output.ToString();
    }

    public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

    public static string Post(string path, string form)
    {
        using (HttpClient client = new HttpClient())
        {
            StringContent content = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
            return client.PostAsync(Server.Url + path, content).Result.Content.ReadAsStringAsync().Result;
        }
    }

    /// <summary>A first start that registers the name and lands on the title.</summary>
    public static void Register(string name)
    {
        FirstStart();
        Run("wait 5", "type NameText " + name, "click RegistButton");
        for (int i = 0; i < 30 && Engine.SceneName != "TitleScene"; i++) Run("wait 0.2");
        Assert.Equal("TitleScene", Engine.SceneName);
        Run("wait 0.1");
    }

    /// <summary>Registers, picks the stage on the title and waits until the fade-in ends.</summary>
    public static void StartStage(int stage)
    {
        Register("Alice");
        Run("click Stage" + stage, "wait 4");
        Assert.Equal("GameScene", Engine.SceneName);
    }

    public static PlayerController Player
    {
        get
        {
            GameObject go = GameObject.FindWithTag("Player");
            return go != null ? go.GetComponent<PlayerController>() : null;
        }
    }

    /// <summary>The stick direction (100 points long) that the camera turns into a way on the floor.</summary>
    static Vector2 Stick(Vector3 way)
    {
        Vector3 r = Camera.main.transform.rotation * new Vector3(1, 0, 0), u = Camera.main.transform.rotation * new Vector3(0, 0, 1);
        float det = r.x * u.z - r.z * u.x;
        Vector2 d = new Vector2((way.x * u.z - way.z * u.x) / det, (r.x * way.z - r.z * way.x) / det);
        return new Vector2(d.x * 100 / d.magnitude, d.y * 100 / d.magnitude);
    }

    /// <summary>Holds the left stick toward a way on the floor for some seconds.</summary>
    public static void Walk(Vector3 way, float seconds)
    {
        Vector2 d = Stick(way);
        Run("down LeftPad 150 150", Format("drag LeftPad {0} {1}", 150 + d.x, 150 + d.y), Format("wait {0}", seconds), "up LeftPad 150 150");
    }

    /// <summary>Walks the player to a point on the floor.</summary>
    public static void WalkTo(Vector3 point)
    {
        Vector3 way = point - Player.transform.position;
        way.y = 0;
        Walk(way, way.magnitude / 5f);
    }

    public static Enemy[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy").Select(go => go.GetComponent<Enemy>()).ToArray(); }

    /// <summary>Clears the room the player is in: every wave falls to weak-point hits, then the
    /// player takes the key and walks to the goal.</summary>
    public static void ClearRoom()
    {
        for (int wave = 0; wave < 2; wave++)
        {
            Run("wait 0.1");
            foreach (Enemy enemy in Enemies()) enemy.OnHit(true);
            Run("wait 2.2");
        }
        WalkTo(GameObject.FindWithTag("Key").transform.position);
        Run("wait 0.2");
        WalkTo(GameObject.FindWithTag("Goal").transform.position);
    }

    /// <summary>Once the player stands ready, aims the right stick at a target and lets go, which shoots.</summary>
    public static void Shoot(Transform target)
    {
        for (int i = 0; i < 30 && Player.GetMyState != Player.waitState; i++) Run("wait 0.1");
        Vector2 d = Stick(target.position - Player.transform.position);
        Run("down RightPad 1100 150", Format("drag RightPad {0} {1}", 1100 + d.x, 150 + d.y), "wait 0.1", Format("up RightPad {0} {1}", 1100 + d.x, 150 + d.y), "wait 0.1");
    }

    static string Format(string format, params object[] args) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args); }
}
