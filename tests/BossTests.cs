/*
 * Starts Stage1 in its boss room or on its first room and plays whole fights through the host's
 * commands. The boss fight checks each of its three skills, a normal hit, a weak-point stagger,
 * its death and the stage clear, then the return to the title. The enemy fight runs until the
 * player dies and the result shows the game over. The results test kills the boss outright and
 * compares the result screen and the ranking server with a bonus worked out from the stopwatch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// Shares the game collection's fixture, so these tests run one at a time against one ranking
/// server and one prefs file.
/// </summary>
[Collection("game")]
public class BossTests
{
    /// <summary>Starts Stage1 in its boss room, the third of its rooms.</summary>
    static Boss BossRoom()
    {
        Register("Alice");
        // The room number is set before the stage is clicked; the boss test then sees RoomNum 3/3,
        // so 2 picks the third room counting from zero.
        NextStageSingleton.GetInstance().setStageNum(2);
        Run("click Stage1", "wait 4");
        return GameObject.FindWithTag("Boss").GetComponent<Boss>();
    }

    static float Height(string name) { return ((RectTransform)Host.Find(name).transform).sizeDelta.y; }

    [Fact]
    public void TheBossUsesEverySkillStaggersOnItsWeakPointAndItsDeathClearsTheStage()
    {
        // Seeds UnityEngine.Random so any skill choice drawn from it repeats from run to run.
        UnityEngine.Random.InitState(16);
        Boss boss = BossRoom();
        string screen = Run("show");
        Assert.Contains("text RoomNum: 3/3", screen);
        Assert.Contains("rawimage BossHP 400x32", screen);
        Assert.DoesNotContain("WaveNum", screen);

        ParticleSystem bats = boss.GetComponentsInChildren<ParticleSystem>().Single(p => p.name == "Bats");
        bool warped = false, summoned = false, batted = false;
        // Runs at most 240 steps of a quarter second, which is 60 game seconds, and stops early
        // once all three skills have been seen.
        for (int step = 0; step < 240 && !(warped && summoned && batted); step++)
        {
            float hp = Height("PlayerHP");
            Run("wait 0.25");
            // A warp counts as the boss attacking from within 3.1 units of the player.
            if (boss.BossAnim.CurrentState == "Attack" && Vector3.Distance(boss.transform.position, Player.transform.position) < 3.1f)
            {
                warped = true;
            }
            // On the first summon, the two summoned enemies fall to weak-point hits and the player
            // steps to (-1, 0, 0), so later steps are not counted against the boss.
            if (boss.EnemyRoot.transform.childCount > 0 && !summoned)
            {
                summoned = true;
                Assert.Equal(2, Enemies().Length);
                Run("wait 0.1");
                foreach (Enemy enemy in Enemies()) enemy.OnHit(true);
                WalkTo(new Vector3(-1, 0, 0));
            }
            // The bats only count when the player's bar got shorter during the same step.
            if (bats.isPlaying && Height("PlayerHP") < hp) batted = true;
        }
        Assert.True(warped && summoned && batted);
        // With the full bar at 200, the skills must have cost at least 35 percent: 130 plus a
        // small float margin.
        Assert.True(Height("PlayerHP") <= 200 * 0.65f + 0.01f);

        Shoot(boss.transform);
        // One body shot takes a twelfth of the 400-wide bar: 400 * 11 / 12 = 366.67, compared to
        // two decimals.
        Assert.Equal(400f * 11 / 12, ((RectTransform)Host.Find("BossHP").transform).sizeDelta.x, 2);
        // Waits up to 5 seconds, in steps of 0.05, for the player to stand ready and the boss to
        // stop running and charging, so the weak-point shot can land.
        for (int i = 0; i < 100 && (Player.GetMyState != Player.waitState || boss.BossAnim.GetBool("isRunning") || boss.BossAnim.GetBool("charge")); i++)
        {
            Run("wait 0.05");
        }
        Shoot(boss.GetComponentsInChildren<CapsuleCollider>().Single(c => c.tag == "BossWeak").transform);
        Assert.Equal("Desperate", boss.BossAnim.CurrentState);

        // These 11 hits plus the body shot make 12 twelfths, so the bar ends at zero.
        for (int hit = 0; hit < 11; hit++) boss.OnHit();
        Assert.Equal(0f, ((RectTransform)Host.Find("BossHP").transform).sizeDelta.x);
        // A hit while it dies scores nothing more.
        boss.OnHit();
        Assert.Equal(2300, Player.Score);
        Run("wait 1.2");
        // A destroyed object compares equal to null, so this shows the boss was removed within 1.2
        // seconds.
        Assert.True(boss == null);
        Assert.Contains("image GameClear", Run("show"));
        // The clear saves Stage2 as open; the title shows its button at the end.
        Assert.True(SaveData.GetBool("Stage2", false));
        Vector3 winner = Player.transform.position;
        Run("wait 4");
        Assert.DoesNotContain("image GameClear", Run("show"));
        // After 4 seconds the camera sits at a fixed offset from where the player stood at the
        // win.
        Assert.Equal(winner + new Vector3(-5, 4, -1.5f), Camera.main.transform.position);

        Run("wait 1.5", "click TitleButton", "wait 1.2");
        Assert.Contains("button Stage2", Run("show"));
    }

    [Fact]
    public void EnemyHitsStaggerThePlayerUntilItDiesAndTheGameIsOver()
    {
        StartStage(1);
        // The enemy with scale 1 does the hitting; the other is parked at (10, 0, 5) with its
        // agent off so it cannot reach the player.
        Enemy finisher = Enemies().Single(e => e.transform.localScale.x == 1);
        Enemy other = Enemies().Single(e => e != finisher);
        other.NavMeshAgent.enabled = false;
        other.transform.position = new Vector3(10, 0, 5);

        // Waits up to 10 seconds for the first hit to stagger the player.
        for (int i = 0; i < 100 && Player.GetMyState != Player.desperateState; i++) Run("wait 0.1");
        // One hit takes 15 percent of the 200-high bar: 200 * 0.85 = 170.
        Assert.Equal(200 * 0.85f, Height("PlayerHP"), 2);
        Assert.True(Player.MutekiFlag);
        Assert.Equal(10, Player.gameObject.layer);
        Renderer body = Player.GetComponentsInChildren<Renderer>().First(r => r.name == "Body");
        // The body renderer switches within 0.1 seconds, so the player blinks while MutekiFlag is
        // set.
        bool shown = body.enabled;
        Run("wait 0.1");
        Assert.NotEqual(shown, body.enabled);
        Run("wait 1");
        Assert.Same(Player.waitState, Player.GetMyState);
        Assert.True(Player.MutekiFlag);

        // Kept in a local, because Player finds the object by its tag and gives null once that
        // object is gone.
        PlayerController player = Player;
        for (int i = 0; i < 400 && !player.GameOverFlag; i++) Run("wait 0.1");
        Assert.Equal(0f, Height("PlayerHP"));
        Assert.Same(player.deathState, player.GetMyState);
        bool last = false;
        // HP set after death leaves the death state and reports false in last.
        player.setHP(10, ref last);
        Assert.False(last);
        Assert.Same(player.deathState, player.GetMyState);
        Run("wait 1.2");
        Assert.True(player == null);
        Assert.Contains("image GameOver", Run("show"));
        // The finisher outlives the player while the parked enemy is gone; the camera then follows
        // the finisher.
        Assert.True(finisher != null);
        Assert.True(other == null);
        Run("wait 4");
        Assert.Equal(finisher.transform.position + new Vector3(-5, 4, -1.5f), Camera.main.transform.position);
        Run("wait 1.5");
        Assert.Equal("0", Get<Text>("ResultScore").text);
        Assert.Equal("D", Get<Text>("ResultRank").text);
        // A game over sends nothing to the ranking, so this player has no high score.
        Assert.Equal("", Post("/vamp_project/get_highscore.php", "stage=stage1&id=" + PlayerPrefs.GetString("registerID")));
    }

    [Fact]
    public void ResultsShowTimeScoreWithBonusAndRankAndSendTheClearToTheRanking()
    {
        Boss boss = BossRoom();
        // The result's clock is the game's real-time stopwatch; a second of it makes the bonus finite.
        Run("wait " + (1.2f * Host.Speed).ToString(System.Globalization.CultureInfo.InvariantCulture));
        // The score is set by hand just before the 12 direct hits kill the boss.
        Player.Score = 1000;
        for (int hit = 0; hit < 12; hit++) boss.OnHit();
        Run("wait 1.1");
        StopWatch watch = Get<StopWatch>("Time");
        string time = watch.getTime();
        // Worked from the stopwatch as the result is: at 1.5 seconds the bonus is (int)(3000 * 300
        // / 1.5) = 600000.
        int bonusScore = (int)(3000 * 300f / watch.Seconds);
        Run("wait 5");
        Assert.Contains("Ad: spot YOUR_ANDROID_SPOT_ID shown", Engine.Log);
        Assert.Equal(time, Get<Text>("ResultTime").text);
        Assert.Equal(bonusScore.ToString(), Get<Text>("ResultScore").text);
        Assert.Equal("S", Get<Text>("ResultRank").text);
        Run("wait 1");
        // After one more second the ranking lists the name with the bonus.
        Assert.Contains("Alice," + bonusScore, Post("/vamp_project/get_ranking.php", "stage=stage1"));
    }
}
