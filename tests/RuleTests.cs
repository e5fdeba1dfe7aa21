/*
 * Checks single rules of the game apart from play: rank letters taken from the score against a
 * stage score, the parsing of a room's CSV rows into waves and coffins, and registration and
 * ranking without a reachable server. The rank test builds the needed objects by hand and calls
 * the private CalcRank through reflection. The server test restores reachability and
 * GAME_SERVER_URL whatever happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

[Collection("game")]
public class RuleTests
{
    [Fact]
    public void RankLettersFollowTheScoreShareOfTheStageScoreInTheirOrder()
    {
        Host.Start();
        StageDataManager stage = new GameObject("Stage").AddComponent<StageDataManager>();
        // Stage 0 gets a stage score of 1000, so each score below is also a share of it.
        stage.defaultScore[0] = 1000;
        StageNameSingleton.GetInstance().setStageNum(0);
        CalcResultManager result = new GameObject("Result").AddComponent<CalcResultManager>();
        Scenes.Set(result, "stageManager", stage);
        PlayerController player = new GameObject("player").AddComponent<PlayerController>();
        MethodInfo rank = typeof(CalcResultManager).GetMethod("CalcRank", BindingFlags.Instance | BindingFlags.NonPublic);

        Dictionary<int, string> expected = new Dictionary<int, string>
        {
            { 900, "S" }, { 500, "A" }, { 350, "B" }, { 150, "C" }, { 0, "D" },
        };
        foreach (KeyValuePair<int, string> score in expected)
        {
            player.Score = score.Key;
            Assert.Equal(score.Value, rank.Invoke(result, new object[] { player }));
        }
    }

    [Fact]
    public void RoomRowsGroupWavesByKeyInKeyOrderAndCoffinsByPoint()
    {
        List<string[]> room = new[]
        {
            "Type,Room", "Room,r", "Obstacle,o", "Spawner,s", "Wave,", "2,P3,Big", "1,P1,Small", "2,P1,Key", "EndWave,",
            "Coffin,", "C1,Small", "C2,Big", "EndCoffin,",
        }.Select(line => line.Split(',')).ToList();
        List<WaveStruct[]> waves = new List<WaveStruct[]>();
        Dictionary<string, string> coffins = new Dictionary<string, string>();
        CreateListManager parse = new CreateListManager();
        parse.WaveParse(room, ref waves);
        parse.CoffinParse(room, ref coffins);

        // Rows are grouped by their first cell in key order: key 1 holds only P1's row, and key 2
        // keeps its two rows in the order written, Big before Key.
        Assert.Equal(new[] { "P1" }, waves[0].Select(w => w.PointName));
        Assert.Equal(new[] { "Big", "Key" }, waves[1].Select(w => w.EnemyName));
        // Coffin rows map each point to its enemy.
        Assert.Equal(new Dictionary<string, string> { { "C1", "Small" }, { "C2", "Big" } }, coffins);
    }

    [Fact]
    public void WithoutTheServerRegistrationStaysOpenAndTheTitleShowsDashes()
    {
        string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        try
        {
            FirstStart();
            Run("wait 5", "type NameText Dan");
            // With no network, registering keeps the scene and leaves the canvas taking touches.
            Application.internetReachability = NetworkReachability.NotReachable;
            Run("click RegistButton", "wait 3");
            Assert.Equal("RegistScene", Engine.SceneName);
            Assert.True(Get<CanvasGroup>("Canvas").blocksRaycasts);

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // The server address now points at a local port; the request fails, and no registerID
            // is saved.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1");
            Run("click RegistButton", "wait 3");
            Assert.Equal("RegistScene", Engine.SceneName);
            Assert.False(PlayerPrefs.HasKey("registerID"));
            Assert.True(Get<CanvasGroup>("Canvas").blocksRaycasts);

            // A saved registerID without a server leaves the user name empty and shows dashes for
            // the ranking and the high score.
            PlayerPrefs.SetString("registerID", "1");
            Restart();
            Run("wait 5", "click RankingButton", "wait 4");
            Assert.Equal("", Get<Text>("UserName").text);
            Assert.Equal("--", Get<Text>("Name1").text);
            Assert.Equal("--", Get<Text>("HighScore").text);
        }
        finally
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server);
        }
    }
}
