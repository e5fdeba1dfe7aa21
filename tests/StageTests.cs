/*
 * Covers the start and play of Stage1's first room: building the room from its CSVs, the walk-in,
 * both sticks, aiming and shooting, and wave enemies chasing, attacking, dying and being followed
 * by the second wave. Hold pins an enemy in place so that shots at it are predictable.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

[Collection("game")]
public class StageTests
{
    /// <summary>Holds an enemy still at a point, facing the player.</summary>
    static Enemy Hold(Enemy enemy, Vector3 position)
    {
        // With its agent off, nothing moves the enemy from the point it is set to.
        enemy.NavMeshAgent.enabled = false;
        enemy.transform.position = position;
        enemy.transform.LookAt(Player.transform.position);
        return enemy;
    }

    [Fact]
    public void StageStartBuildsTheFirstRoomAndWalksThePlayerIn()
    {
        Register("Alice");
        // A device language that writes decimals with a comma still reads the CSVs' decimal points.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Run("click Stage1", "wait 1.2"); } finally { CultureInfo.CurrentCulture = culture; }
        // The two enemies' scales are 0.8 and 1, read from the CSVs even under the comma culture.
        Assert.Equal(new[] { 0.8f, 1f }, Enemies().Select(e => e.transform.localScale.x));
        string screen = Run("show");
        Assert.Contains("text RoomNum: 1/3", screen);
        Assert.Contains("text WaveNum: 1/2", screen);
        Assert.Contains("Obstacle Rock1 at (0.00, 0.00, 3.00)", screen);
        Assert.Contains("Coffin Coffin(Clone) at (-4.00, 0.00, -5.00)", screen);
        Assert.Equal(new[] { new Vector3(4, 0, -4), new Vector3(4, 0, 4) }, Enemies().Select(e => e.transform.position));
        // During the walk-in the player starts left of -10, and GameOverFlag stays set until the
        // walk-in ends.
        Assert.True(Player.transform.position.x < -10);
        Assert.True(Player.GameOverFlag);

        Run("wait 1.5");
        Assert.Equal(new Vector3(-10, 0, 0), Player.transform.position);
        Assert.False(Player.GameOverFlag);
        string time = Get<Text>("Time").text;
        Run("wait 1");
        // The stage clock runs once the player is in.
        Assert.NotEqual(time, Get<Text>("Time").text);
    }

    [Fact]
    public void LeftStickWalksThePlayerItsWayUntilLetGo()
    {
        StartStage(1);
        // Dragging the pad 100 points up walks the player along +x; one second from -10 ends near
        // -5, about 5 units a second.
        Run("down LeftPad 150 150", "drag LeftPad 150 250", "wait 1");
        Assert.Same(Player.moveState, Player.GetMyState);
        Assert.InRange(Player.transform.position.x, -5.5f, -4.5f);
        Assert.Equal(0f, Player.transform.position.z, 2);
        Run("drag LeftPad 250 150", "wait 1");
        // Dragging right turns the walk toward -z.
        Assert.True(Player.transform.position.z < -4);

        Run("up LeftPad 250 150", "wait 0.1");
        Vector3 stopped = Player.transform.position;
        Run("wait 1");
        Assert.Same(Player.waitState, Player.GetMyState);
        // After the stick is let go, the player stays ready and does not move.
        Assert.Equal(stopped, Player.transform.position);
    }

    [Fact]
    public void RightStickAimsAndShootsEnemiesAndWeakPointsButNotThroughObstacles()
    {
        StartStage(1);
        Enemy[] wave = Enemies();
        // The target stands straight along +x from the player's start at (-10, 0, 0), where an
        // upward drag of the right stick aims.
        Enemy target = Hold(wave[0], new Vector3(-4, 0, 0));
        Enemy hidden = Hold(wave[1], new Vector3(2, 0, 4.5f));
        // The hidden enemy stands behind the rock at (0, 0, 3) and faces away.
        hidden.transform.LookAt(new Vector3(9, 0, 4.5f));

        Run("down RightPad 1100 150", "drag RightPad 1100 250", "wait 0.1");
        // Holding the right stick puts the player in stance and shows the shot line; letting go
        // fires and hides it.
        Assert.Same(Player.stanceState, Player.GetMyState);
        Assert.True(Player.ShotLine.gameObject.activeSelf);
        Run("up RightPad 1100 250", "wait 0.1");
        Assert.Equal("Desperate", target.Animator.CurrentState);
        Assert.False(Player.ShotLine.gameObject.activeSelf);

        Run("wait 1");
        Shoot(hidden.transform);
        // The shot at the hidden enemy does not reach it.
        Assert.Equal("Idle", hidden.Animator.CurrentState);

        // Hitting the target's sprite kills it for 100 points; a hit while it dies adds nothing.
        Shoot(target.GetComponentInChildren<SpriteRenderer>().transform);
        Assert.Equal("Death", target.Animator.CurrentState);
        Assert.Equal(100, Player.Score);
        target.OnHit(true);
        Assert.Equal(100, Player.Score);
        Run("wait 1.2");
        Assert.True(target == null);
    }

    [Fact]
    public void WaveEnemiesChaseAttackDieAndTheNextWaveFollows()
    {
        StartStage(1);
        Enemy[] wave = Enemies();
        float before = Vector3.Distance(wave[0].transform.position, Player.transform.position);
        Run("wait 2.5");
        // Within 2.5 seconds the first enemy closes more than 2 units on the player.
        Assert.True(Vector3.Distance(wave[0].transform.position, Player.transform.position) < before - 2);
        Run("wait 4");
        Assert.Contains(wave, e => e.Animator.CurrentState == "Attack");

        foreach (Enemy enemy in wave)
        {
            // Each enemy is shot up to 20 times, stopping once it dies or is destroyed.
            for (int shot = 0; shot < 20 && enemy != null && enemy.Animator.CurrentState != "Death"; shot++)
            {
                Shoot(enemy.transform);
                Run("wait 0.3");
            }
        }
        Assert.Equal(300, Player.Score);
        Run("wait 1.2");
        // 1.2 seconds after the last kill the first wave is still shown; the second, with the key
        // enemy, has come 1.2 seconds later.
        Assert.Contains("text WaveNum: 1/2", Run("show"));
        Run("wait 1.2");
        Assert.Contains("text WaveNum: 2/2", Run("show"));
        Assert.Equal(2, Enemies().Length);
        Assert.Contains(Enemies(), e => e.hasKey);
    }
}
