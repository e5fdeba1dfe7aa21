/*
 * Plays the rooms of a stage: a coffin freeing its enemy, the key enemy dropping the key that
 * opens the door, the goal fading into the next room, a two-room stage ending in the result scene,
 * and pause and retire. Each test registers anew through the shared helpers and drives the game
 * only through host commands and direct hits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

[Collection("game")]
public class RoomTests
{
    [Fact]
    public void TouchingACoffinOpensItAndLetsItsEnemyOut()
    {
        StartStage(1);
        GameObject coffin = GameObject.FindWithTag("Coffin");
        WalkTo(coffin.transform.position);
        Assert.Equal("Open", coffin.GetComponent<Animator>().CurrentState);
        // Right after opening, the count is still the wave's two, so the coffin's enemy is not out
        // yet.
        Assert.Equal(2, Enemies().Length);
        Run("wait 1.2");
        Assert.True(coffin == null);
        // The freed enemy appears at the coffin's point, (-4, 0, -5).
        Enemy freed = Enemies().Single(e => e.transform.position == new Vector3(-4, 0, -5));
        Assert.Equal("search", freed.EnemyType);
    }

    [Fact]
    public void TheKeyEnemyDropsTheKeyThatOpensTheDoorAndTheGoalLeadsToTheNextRoom()
    {
        StartStage(1);
        // The first wave falls and, 2.2 seconds later, the second has spawned; one of its enemies
        // holds the key.
        foreach (Enemy enemy in Enemies()) enemy.OnHit(true);
        Run("wait 2.2");
        Enemy keeper = Enemies().Single(e => e.hasKey);
        Vector3 spot = keeper.transform.position;
        foreach (Enemy enemy in Enemies()) enemy.OnHit(true);
        Run("wait 1.2");
        GameObject key = GameObject.FindWithTag("Key");
        // The key drops where its keeper fell, raised to a height of 0.5.
        Assert.Equal(new Vector3(spot.x, 0.5f, spot.z), key.transform.position);

        // Without the key the goal does nothing; the way there goes round the key.
        WalkTo(spot + new Vector3(0, 0, 3));
        WalkTo(GameObject.FindWithTag("Goal").transform.position);
        Assert.Contains("text RoomNum: 1/3", Run("wait 1", "show"));

        // Picking up the key removes it, sets kagiflag and opens the door.
        WalkTo(key.transform.position);
        Assert.True(key == null);
        Assert.True(Player.kagiflag);
        Assert.True(GameObject.FindWithTag("Door").GetComponent<Animator>().GetBool("door_open"));

        WalkTo(GameObject.FindWithTag("Goal").transform.position);
        // Reaching the goal spends the key, starts the fade and stops the pads taking touches.
        Assert.False(Player.kagiflag);
        Assert.True(Player.IsFading);
        Assert.False(Get<CanvasGroup>("Pad").blocksRaycasts);
        Run("wait 1.2");
        string screen = Run("show");
        Assert.Contains("text RoomNum: 2/3", screen);
        Assert.Contains("text WaveNum: 1/2", screen);
        Assert.NotNull(Host.Find("Room2"));
        // The old room is gone; Host.Find throws for a name it cannot find.
        Assert.Throws<System.ArgumentException>(() => Host.Find("Room1"));
        Run("wait 1.5");
        // After the walk-in the player stands at the new room's start, (-10, 0, 0), and the pads
        // take touches again.
        Assert.Equal(new Vector3(-10, 0, 0), Player.transform.position);
        Assert.True(Get<CanvasGroup>("Pad").blocksRaycasts);
    }

    [Fact]
    public void ClearingTheLastRoomOfStage5ReachesTheResultSceneAndBack()
    {
        Register("Alice");
        // Stage5 is saved as open, and the restart lets the title read it.
        SaveData.SetBool("Stage5", true);
        Restart();
        Run("wait 5", "click Stage5", "wait 4");
        ClearRoom();
        Run("wait 2.5");
        Assert.Contains("text RoomNum: 2/2", Run("show"));
        ClearRoom();
        for (int i = 0; i < 30 && Engine.SceneName == "GameScene"; i++) Run("wait 0.1");
        Assert.Equal("ResultScene", Engine.SceneName);
        // The result scene is reached with the current stage number back at zero.
        Assert.Equal(0, NextStageSingleton.GetInstance().getCurrentStageNum());

        Run("wait 1", "click ReturnButton", "wait 1.8");
        // 1.8 seconds after ReturnButton the scene has not changed yet; it is the title by half a
        // second later.
        Assert.Equal("ResultScene", Engine.SceneName);
        Run("wait 0.5");
        Assert.Equal("TitleScene", Engine.SceneName);
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumedAndRetireStartsTheStageAnew()
    {
        StartStage(1);
        Run("click PauseButton");
        Assert.Contains("button ResumeButton", Run("show"));
        Vector3[] held = Enemies().Select(e => e.transform.position).ToArray();
        Run("wait 3");
        // Three paused seconds leave every enemy where it was.
        Assert.Equal(held, Enemies().Select(e => e.transform.position));

        Run("click ResumeButton", "wait 3");
        Assert.DoesNotContain("button ResumeButton", Run("show"));
        Assert.NotEqual(held, Enemies().Select(e => e.transform.position));

        Run("click PauseButton", "click RetireButton", "wait 1.2");
        Assert.Equal("TitleScene", Engine.SceneName);
        Run("wait 1", "click Stage1", "wait 2");
        // Retiring and picking the stage again starts back in its first room.
        Assert.Contains("text RoomNum: 1/3", Run("show"));
        Assert.NotNull(Host.Find("Room1"));
    }
}
