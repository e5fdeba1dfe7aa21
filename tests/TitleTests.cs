/*
 * Tests that drive the title flow of splash, registration, title, sound, pad layout, stage select
 * and ranking through scripted Run commands such as wait, show, click, type, slide, down and up.
 * They check the result in the shown screen text, PlayerPrefs, component state and server replies
 * fetched with Post. Most tests start from Register or FirstStart, and Restart replays startup
 * with whatever PlayerPrefs were saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// Being in the one xUnit collection keeps these tests from running in parallel with each other.
/// </summary>
[Collection("game")]
public class TitleTests
{
    [Fact]
    public void SplashGoesToRegistrationUntilAnIdIsSaved()
    {
        FirstStart();
        // Two seconds in, the splash is still up; after three more, five seconds in all, it has
        // moved on.
        Assert.Contains("scene SplashScene", Run("wait 2", "show"));
        Assert.Contains("scene RegistScene", Run("wait 3", "show"));

        // Once an id is saved, the same five-second wait lands on the title instead.
        PlayerPrefs.SetString("registerID", "7");
        Restart();
        Assert.Contains("scene TitleScene", Run("wait 5", "show"));
    }

    [Fact]
    public void RegistrationPostsTheNameSavesTheIdAndGoesToTheTitle()
    {
        FirstStart();
        Run("wait 5");
        // With the name field still empty, the button refuses the click and shows as off.
        Assert.Contains("RegistButton does not take the click", Run("click RegistButton"));
        Assert.Contains("button RegistButton (off)", Run("show"));

        Run("type NameText Alice", "click RegistButton");
        // Locked while the server answers, so a second press can't register again.
        Assert.False(Get<CanvasGroup>("Canvas").blocksRaycasts);
        Run("wait 3");
        // The id saved after the server answered is the key for reading the name back from the
        // server.
        string id = PlayerPrefs.GetString("registerID");
        Assert.Equal("TitleScene", Engine.SceneName);
        Assert.Equal("Alice", Post("/vamp_project/get_name.php", "id=" + id));
    }

    [Fact]
    public void TheTitleShowsTheSavedPlayersName()
    {
        Register("Bob");
        Assert.Contains("text UserName: Bob", Run("wait 1", "show"));
    }

    [Fact]
    public void SoundSlidersSaveTheirVolumeFromZeroToOne()
    {
        Register("Alice");
        Assert.Equal(1f, PlayerPrefs.GetFloat("SE"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("BGM"));
        // The slider runs to 12 for full volume, so the saved value is slider value divided by 12:
        // 6 gives 0.5 and 3 gives 0.25.
        Assert.Equal(12f, Get<Slider>("SESlider").value);

        Run("slide SESlider 6", "slide BGMSlider 3");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SE"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("BGM"));
        Assert.Equal(0.5f, Get<AudioSource>("SESlider").volume);

        Restart();
        Run("wait 5");
        // After a restart the sliders are rebuilt from the saved volumes, 0.5 back to 6 and 0.25
        // back to 3.
        Assert.Equal(6f, Get<Slider>("SESlider").value);
        Assert.Equal(3f, Get<Slider>("BGMSlider").value);
    }

    [Fact]
    public void PadLayoutSwitchesTheMarksAndTheLeftStick()
    {
        Register("Alice");
        Assert.Contains("image FixedSelected", Run("show"));
        Assert.DoesNotContain("image SlideSelected", Run("show"));

        Run("click SlidePadButton");
        // Slide layout is stored as 2 and fixed as 1.
        Assert.Equal(2, PlayerPrefs.GetInt("PadPrefs"));
        Assert.Contains("image SlideSelected", Run("show"));
        Assert.DoesNotContain("image FixedSelected", Run("show"));

        // Slide: the stick is hidden until touched, then stands where the finger lands.
        Run("click Stage1", "wait 4");
        Assert.DoesNotContain("image LeftStick ", Run("show"));
        Run("down LeftPad 400 300");
        Assert.Equal(new Vector3(400, 300, 0), Host.Find("LeftStick").transform.position);
        Run("up LeftPad 400 300");
        Assert.DoesNotContain("image LeftStick ", Run("show"));

        Restart();
        Run("wait 5", "click FixedPadButton", "click Stage1", "wait 4");
        Assert.Equal(1, PlayerPrefs.GetInt("PadPrefs"));
        Run("down LeftPad 400 300", "up LeftPad 400 300");
        // In fixed layout the stick is back at 150,150 after release, whatever point was touched.
        Assert.Equal(new Vector3(150, 150, 0), Host.Find("LeftStick").transform.position);
    }

    [Fact]
    public void StageSelectShowsUnlockedStagesTintsOnTouchAndFadesToTheGame()
    {
        Register("Alice");
        Assert.DoesNotContain("button Stage2", Run("show"));
        SaveData.SetBool("Stage2", true);
        Restart();
        Run("wait 5", "down Stage2 300 300");
        // Pressing darkens the red channel to 0.4 and shrinks the button to 0.8, and releasing
        // restores full colour.
        Assert.Equal(0.4f, Get<Image>("Stage2").color.r);
        Assert.Equal(0.8f, Host.Find("Stage2").transform.localScale.x);
        Run("up Stage2 300 300");
        Assert.Equal(1f, Get<Image>("Stage2").color.r);

        Run("click Stage2", "wait 0.5");
        // Half a second after the click the fade is still on the title, and one more second later
        // the game scene has loaded.
        Assert.Equal("TitleScene", Engine.SceneName);
        Run("wait 1");
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.Equal("Stage2", StageNameSingleton.GetInstance().getStageName());
        Assert.Equal("Stage3", StageNameSingleton.GetInstance().NextStage());
        Assert.Equal(1, StageNameSingleton.GetInstance().getStageNum());
    }

    [Fact]
    public void RankingShowsTheTopFiveAndTheOwnHighScoreOrDashes()
    {
        Register("Carol");
        string id = PlayerPrefs.GetString("registerID");
        // The ranking is the last chosen stage's; no other test posts to stage4.
        StageNameSingleton.GetInstance().setStageName("Stage4");
        Run("click RankingButton", "wait 1");
        Assert.Equal("--", Get<Text>("Name1").text);
        Assert.Equal("--", Get<Text>("HighScore").text);

        // Sorted high to low, the seven scores with Carol's 400 are 700, 600, 500, 400, 300, 200
        // and 100. The top five stops at 300 and puts Carol fourth.
        foreach (int score in new[] { 100, 700, 300, 600, 200, 500 })
        {
            Post("/vamp_project/insert_ranking.php", "stage=stage4&id=9&name=P" + score + "&score=" + score);
        }
        Post("/vamp_project/insert_ranking.php", "stage=stage4&id=" + id + "&name=Carol&score=400");
        Run("click RankingButton", "wait 1");
        string screen = Run("show");
        Assert.Contains("text Name1: P700", screen);
        Assert.Contains("text Score1: 700", screen);
        Assert.Contains("text Name4: Carol", screen);
        Assert.Contains("text Score5: 300", screen);
        Assert.Contains("text HighScore: 400", screen);
    }

    [Fact]
    public void InsertButtonSendsItsEntryToTheRanking()
    {
        Register("Alice");
        Run("click InsertButton", "wait 1");
        // The ranking for stage1 is read straight from the server to find the entry the button
        // sent.
        Assert.Contains("test5,3000", Post("/vamp_project/get_ranking.php", "stage=stage1"));
    }

    [Fact]
    public void DeletingTheSavedIdSendsTheNextStartToRegistration()
    {
        Register("Alice");
        Run("click DataDeleteButton");
        // With the id gone, the next start goes back to registration as on a first start.
        Assert.False(PlayerPrefs.HasKey("registerID"));
        Restart();
        Assert.Contains("scene RegistScene", Run("wait 5", "show"));
    }
}
