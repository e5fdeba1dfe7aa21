// The host's prefabs, registered with Resources under the paths that the scripts and the CSVs load,
// as the editor-made prefabs would be: the objects, their components and their settings.
using System;
using UnityEngine;
using UnityEngine.AI;

public static class Prefabs
{
    public static GameObject Get(string path) { return (GameObject)Resources.Load(path); }

    static string Name(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

    public static void Register()
    {
        Engine.BuildingPrefabs = true;
        try
        {
            Player();
            Enemy("Prefab/Entity/Enemy/Enemy");
            Enemy("Prefab/Entity/Enemy/EnemyHasKey");
            Room("Prefab/Room/Room1", 12);
            Room("Prefab/Room/Room2", 10);
            Room("Prefab/Room/BossRoom", 12);
            Obstacle("Prefab/Obstacle/Obstacle1", new Vector3(0, 0, 3), new Vector3(-3, 0, -3));
            Obstacle("Prefab/Obstacle/Obstacle2", new Vector3(2, 0, -2));
            Spawner("Prefab/Spawner/Spawner1", 4f);
            Spawner("Prefab/Spawner/Spawner2", 6f);
            Points("Prefab/Spawner/BossSpawner", new Vector3(8, 0, 5), new Vector3(8, 0, -5), new Vector3(0, 0, 5), new Vector3(0, 0, -5));
            Points("Prefab/Entity/Boss/BossCoffin", new Vector3(-2, 0, 2), new Vector3(-2, 0, -2), new Vector3(2, 0, 2));
            Boss();
            foreach (string effect in new[] { "Particle/Prefab/blood2", "Particle/Prefab/death", "Particle/Prefab/sink", "Particle/Prefab/Flare1", "Effect/SpawnerEffect", "Prefab/K_moya01" })
            {
                Engine.RegisterPrefab(effect, new GameObject(Name(effect), typeof(ParticleSystem)));
            }
            GameObject bats = new GameObject("SkillBatEffect");
            Child(bats, "Bats", Vector3.zero, typeof(ParticleSystem));
            Engine.RegisterPrefab("Particle/Prefab/SkillBatEffect", bats);
            Coffin();
            Key();
        }
        finally
        {
            Engine.BuildingPrefabs = false;
        }
    }

    static GameObject Child(GameObject parent, string name, Vector3 position, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = position;
        return go;
    }

    static CapsuleCollider Circle(GameObject go, float radius, bool trigger = false)
    {
        CapsuleCollider c = go.AddComponent<CapsuleCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    static void Player()
    {
        GameObject player = new GameObject("player", typeof(PlayerController), typeof(Rigidbody), typeof(Animator), typeof(AudioSource));
        player.tag = "Player";
        Circle(player, 0.5f);
        Child(player, "Body", new Vector3(0, 1, 0), typeof(Renderer));
        Scenes.Set(Child(player, "Beam", new Vector3(0, 1, 0), typeof(LineRenderer), typeof(BeamScript)).GetComponent<BeamScript>(), "BeamLength", 20f);
        Child(player, "Muzzle", new Vector3(0, 1.2f, 0.6f), typeof(Shooting));
        Engine.RegisterPrefab("Prefab/player", player);
    }

    /// <summary>The weak point stands at the enemy's side, so a shot hits either it or the body.</summary>
    static void Enemy(string path)
    {
        GameObject enemy = new GameObject(Name(path), typeof(Enemy), typeof(NavMeshAgent), typeof(NavMeshObstacle), typeof(Animator));
        enemy.tag = "Enemy";
        Circle(enemy, 0.5f);
        GameObject weak = Child(enemy, "Weak", new Vector3(0.8f, 1, 0), typeof(SpriteRenderer));
        weak.tag = "EnemyWeak";
        Scenes.Set(enemy.GetComponent<Enemy>(), "weak", Circle(weak, 0.15f));
        Circle(Child(enemy, "AttackRange", new Vector3(0, 0, 1.6f), typeof(ColScript)), 1.6f, true);
        Engine.RegisterPrefab(path, enemy);
    }

    static void Room(string path, float goalX)
    {
        GameObject room = new GameObject(Name(path));
        Child(room, "PlayerStartPoint", new Vector3(-10, 0, 0));
        Circle(Child(room, "GoalPoint", new Vector3(goalX, 0, 0)), 1f).gameObject.tag = "Goal";
        Child(room, "BossStartPoint", new Vector3(6, 0, 0));
        Child(room, "Door", new Vector3(goalX - 2, 0, 0), typeof(Animator)).tag = "Door";
        Engine.RegisterPrefab(path, room);
    }

    static void Obstacle(string path, params Vector3[] rocks)
    {
        GameObject obstacle = new GameObject(Name(path));
        for (int i = 0; i < rocks.Length; i++) Circle(Child(obstacle, "Rock" + (i + 1), rocks[i]), 1f);
        Engine.RegisterPrefab(path, obstacle);
    }

    static void Spawner(string path, float x)
    {
        GameObject spawner = new GameObject(Name(path));
        GameObject wave = Child(spawner, "Wave", Vector3.zero);
        Child(wave, "Point1", new Vector3(x, 0, -4));
        Child(wave, "Point2", new Vector3(x, 0, 4));
        Child(wave, "Point3", new Vector3(x + 3, 0, 0));
        Child(Child(spawner, "Coffin", Vector3.zero), "Coffin1", new Vector3(-4, 0, -5));
        Engine.RegisterPrefab(path, spawner);
    }

    static void Points(string path, params Vector3[] points)
    {
        GameObject holder = new GameObject(Name(path));
        for (int i = 0; i < points.Length; i++) Child(holder, "Point" + (i + 1), points[i]);
        Engine.RegisterPrefab(path, holder);
    }

    /// <summary>The boss's Attack clip outlasts the warp's damage check at 1.2 seconds.</summary>
    static void Boss()
    {
        GameObject boss = new GameObject("Boss1", typeof(Boss), typeof(AudioSource), typeof(Animator), typeof(NavMeshAgent));
        boss.tag = "Boss";
        boss.GetComponent<Animator>().stateLengths["Attack"] = 1.5f;
        Scenes.Set(boss.GetComponent<Boss>(), "zeroSound", new AudioClip { name = "bossZero" });
        Circle(boss, 1f);
        Circle(Child(boss, "Weak", new Vector3(1.5f, 1.5f, 0)), 0.3f).gameObject.tag = "BossWeak";
        Circle(Child(boss, "AttackRange", new Vector3(0, 0, 1.5f), typeof(ColScript)), 1.5f, true);
        Engine.RegisterPrefab("Prefab/Entity/Boss/Boss1", boss);
    }

    static void Coffin()
    {
        GameObject coffin = new GameObject("Coffin", typeof(LeaveCoffin), typeof(Animator), typeof(AudioSource));
        coffin.tag = "Coffin";
        Scenes.Set(coffin.GetComponent<LeaveCoffin>(), "openSource", coffin.GetComponent<AudioSource>());
        Circle(coffin, 0.7f);
        Engine.RegisterPrefab("Prefab/Coffin", coffin);
    }

    static void Key()
    {
        GameObject key = new GameObject("Key", typeof(KagiScript), typeof(AudioSource));
        key.tag = "Key";
        key.transform.position = new Vector3(0, 0.5f, 0);
        Scenes.Set(key.GetComponent<KagiScript>(), "keyAppearanceSE", key.GetComponent<AudioSource>());
        Circle(key, 0.5f);
        Engine.RegisterPrefab("Prefab/Key", key);
    }
}
