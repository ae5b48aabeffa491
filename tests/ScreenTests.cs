/*
 * Drives the screens through Example.Run and checks the GUIText, textures, PlayerPrefs and printed
 * log they leave behind. Engine objects, PlayerPrefs, Time, Screen.width and the camera fields are
 * statics, so each Run carries on from the last one within a test and often across tests. Tests
 * that change Screen.width put it back in a finally block, and those that depend on levels_unlock
 * set it first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Every test drives the screens through the example, as the engine would; one class, so they run in turn.
public class ScreenTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one: it restarts the
    /// clock, undoes a pause that left timeScale at 0, and clears NoAdsDone so that an earlier
    /// no-ads purchase does not stop the "ad on" lines.
    /// </summary>
    public ScreenTests()
    {
        Time.time = 0;
        Time.timeScale = 1;
        PlayerPrefs.SetString(gameConfigs.NoAdsDone, "");
    }

    /// <summary>
    /// Console goes to a fresh writer on each call, so the returned text holds only what these
    /// steps printed, Debug.Log lines included, because the stub writes them to Console.
    /// </summary>
    static string Run(params string[] steps)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Example.Run(steps);
        return output.ToString();
    }

    /// <summary>
    /// Both throw when no active object has that name, because Find then gives null.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).guiText.text;
    static GUITexture Texture(string name) => GameObject.Find(name).guiTexture;

    [Fact]
    public void Hud_ShowsTimeAndLevelName()
    {
        // 65 seconds at 1/32 s per frame is 2080 frames, shown as minutes and seconds.
        Run("Level3", "65");
        Assert.Equal("Time 01:05", Text("Timer_Game"));
        Assert.Equal("Level3", Text("Level_name"));
    }

    [Theory]
    [InlineData("Level5", "30", 4000)]
    [InlineData("Level12", "90", 4000)]
    [InlineData("Level25", "150", 4000)]
    [InlineData("Level5", "70", 1000)]
    public void Hud_ScoresTheTimeLeftOfSixtySecondsALevelBand(string level, string seconds, int score)
    {
        // Each row runs a level for some seconds and expects GameUI.score; for Level5, 30 seconds
        // gives 4000 and 70 seconds gives 1000.
        Run(level, seconds);
        Assert.Equal(score, GameUI.score);
    }

    [Fact]
    public void Hud_FitsTexturesAndHealthToTheScreenWidth()
    {
        // At half the design width every scaled size halves: Pause_Btn goes from 96 to 48 and
        // Health from 220 to 110.
        Screen.width = 640;
        try
        {
            Run("Level1", "1");
            Assert.Equal(48, Texture("Pause_Btn").pixelInset.width);
            Assert.Equal(110, Texture("Health").pixelInset.width);
        }
        finally { Screen.width = 1280; }
    }

    [Fact]
    public void HealthBar_FollowsPlayerHealthAndLoadsLevelFailedAtZero()
    {
        Run("Level1", "1");
        // At width 1280 the health bar's width equals PlayerHealth, so 150 gives 150 pixels.
        CollisionControlScript.PlayerHealth = 150;
        Run("0.1");
        Assert.Equal(150, Texture("Health").pixelInset.width);
        CollisionControlScript.PlayerHealth = 0;
        // At zero health the HUD calls LoadLevel, and Example opens LevelFailed after that frame,
        // so loadedLevelName has changed when this Run returns.
        Assert.Contains("LoadLevel LevelFailed", Run("0.1"));
        Assert.Equal("LevelFailed", Application.loadedLevelName);
    }

    [Fact]
    public void Pause_StopsTimeAfterItsDelayAndCloseResumes()
    {
        // The pause holds only after a delay; once timeScale is 0, Engine.Frame adds nothing to
        // Time.time, so the timer text stays the same through the next 5 seconds.
        Run("Level1", "3", "Pause_Btn", "1.3");
        var paused = Text("Timer_Game");
        Run("5");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(paused, Text("Timer_Game"));
        Run("Pause_close", "2");
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(paused, Text("Timer_Game"));
        // A close tapped only 0.5 s after pausing, inside that delay, must still leave time
        // running 2 s later.
        Run("Pause_Btn", "0.5", "Pause_close", "2");
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("Level7 Pause_Btn Pause_mainmenu", "LoadLevel Menu")]
    [InlineData("Level7 Pause_Btn Pause_reset", "LoadLevel Level7")]
    [InlineData("Level7 Pause_Btn Pause_moregames", "moreGames")]
    [InlineData("LevelComplete Share_Btn", "shareNew")]
    [InlineData("LevelComplete Moregames_Btn", "moreGames")]
    [InlineData("LevelFailed Mainmenu_Btn", "LoadLevel Menu")]
    public void Buttons_AskForWhatTheyName(string steps, string asked)
    {
        // Each row is split into steps; the expected text is a LoadLevel line from the Application
        // stub or a Debug.Log line from GameConfigs2015.
        Assert.Contains(asked, Run(steps.Split(' ')));
    }

    [Fact]
    public void CamFront_CyclesTheCameraModes()
    {
        Run("Level1");
        var cam = Camera.main.GetComponent<CamManager>();
        // Starting from the fields' defaults (false, false, 0), five Front taps must give these
        // states in this order.
        foreach (var (switch_cam, change_cam, cam_pos_id) in new[] { (false, true, 1), (true, true, 1), (false, true, 2), (false, false, 2), (false, true, 3) })
        {
            Run("Cam_Front");
            Assert.Equal((switch_cam, change_cam, cam_pos_id), (cam.switch_cam, cam.change_cam, cam.cam_pos_id));
        }
    }

    [Theory]
    [InlineData("Cam_Back", false, 1)]
    [InlineData("Cam_Right", true, 1)]
    [InlineData("Cam_Left", true, 2)]
    [InlineData("Cam_Top", true, 3)]
    public void CamButtons_SetTheirModeAndOtherTapsKeepIt(string button, bool change_cam, int cam_pos_id)
    {
        // Two Front taps leave (true, true, 1), as in the cycle above; the tested button then sets
        // its own mode, and the Pause tap after it must leave that mode unchanged.
        Run("Level1", "Cam_Front", "Cam_Front", button, "Pause_Btn");
        var cam = Camera.main.GetComponent<CamManager>();
        Assert.Equal((false, change_cam, cam_pos_id), (cam.switch_cam, cam.change_cam, cam.cam_pos_id));
    }

    [Fact]
    public void LevelComplete_AddsTheScoreToMoneyAndShowsIt()
    {
        var money = PlayerPrefs.GetInt("Money");
        // With levels_unlock at 0, Continue goes straight to the menu; at 4 or 8 it opens rate-me
        // first, as the next test shows.
        PlayerPrefs.SetInt("levels_unlock", 0);
        // Ten seconds of Level2 score 6000, which is shown beside the time 00:10 and added once to
        // Money.
        Run("Level2", "10", "LevelComplete");
        Assert.Equal(money + 6000, PlayerPrefs.GetInt("Money"));
        Assert.Equal(("00:10", "6000"), (Text("Time"), Text("Score")));
        Assert.Contains("LoadLevel Menu", Run("Continue_Btn"));
    }

    [Theory]
    [InlineData(4, "Yes", "LoadLevel Menu\nOpenURL https://play.google.com/store/apps/details?id=com.example.stuntapp")]
    [InlineData(8, "No", "LoadLevel Menu")]
    public void LevelComplete_ContinueOpensRateMeAtFourOrEightLevels(int levels, string answer, string asked)
    {
        PlayerPrefs.SetInt("levels_unlock", levels);
        // At these counts Continue opens rate-me instead of loading, so no LoadLevel may appear
        // until the answer is tapped.
        Assert.DoesNotContain("LoadLevel", Run("LevelComplete", "Continue_Btn", "0.3"));
        Assert.True(GameObject.Find("Bg_Black"));
        Assert.Contains(asked, Run(answer));
    }

    [Theory]
    [InlineData("LevelComplete", "0.4", "LEVELCOMPLETE")]
    [InlineData("LevelFailed", "0.55", "LEVELFAIL")]
    public void Popups_ShowTheirAdAfterTheirDelay(string screen, string before, string page)
    {
        // The ad must not appear before the given delay and must appear within 0.1 s after it.
        Assert.DoesNotContain("ad on", Run(screen, before));
        Assert.Contains("ad on " + page, Run("0.1"));
    }

    [Fact]
    public void LevelFailed_RetryLoadsTheLevelBeingPlayed()
    {
        // Retry reloads the number that opening Level9 stored in GameManagerScript, even though
        // LevelFailed was opened by hand.
        Assert.Contains("LoadLevel Level9", Run("Level9", "LevelFailed", "Retry_Btn"));
        Assert.Equal("Level9", Application.loadedLevelName);
    }

    [Fact]
    public void Help_ClosesOnlyOnAPressAfterOneSecond()
    {
        // Example prints "gone" once the tapped object is destroyed, so a tap at 0.5 s must leave
        // the frame and a tap after a further second must close it.
        Assert.DoesNotContain("HelpFrame gone", Run("Help", "0.5", "HelpFrame"));
        Assert.Contains("HelpFrame gone", Run("1", "HelpFrame"));
    }

    [Fact]
    public void Store_GrantsNothingUnpaidAndEachPurchaseItsReward()
    {
        // With no steps, Run only boots if nothing has booted yet; the inventory then holds one
        // product for each SKU, and no car is owned before any purchase.
        Run();
        var skus = OBMENOInApps.Instance.allSkus;
        Assert.Equal(skus.Length, OBMENOInAppManager.storeProducts.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("car1") + PlayerPrefs.GetInt("car6"));

        // completePurchase fires the stub's success event at once; SKU 0, noads, must stop the
        // LevelFailed ad.
        GoogleIAB.completePurchase(skus[0]);
        Assert.DoesNotContain("ad on", Run("LevelFailed", "1"));
        GoogleIAB.completePurchase(skus[1]);
        for (int car = 1; car <= 6; car++) Assert.Equal(1, PlayerPrefs.GetInt("car" + car));
        GoogleIAB.completePurchase(skus[2]);
        Assert.Equal(11, PlayerPrefs.GetInt("levels_unlock"));
        // Purchases money1 to money4 add 40000, 80000, 300000 and 650000 in turn.
        foreach (var (sku, amount) in new[] { (3, 40000), (4, 80000), (5, 300000), (6, 650000) })
        {
            var money = PlayerPrefs.GetInt("Money");
            GoogleIAB.completePurchase(skus[sku]);
            Assert.Equal(money + amount, PlayerPrefs.GetInt("Money"));
        }
    }

    [Fact]
    public void FindAndFit_FitsANamedTextureToTheScreenWidth()
    {
        new GameObject("Sign").AddComponent<GUITexture>().pixelInset = new Rect(5, 5, 256, 128);
        Screen.width = 640;
        try
        {
            // At width 640 the 256×128 inset is halved to 128×64, and its 5, 5 offset comes back
            // as 0, 0.
            var fitted = GUIUtils.FindAndFit("Sign").pixelInset;
            Assert.Equal((0f, 0f, 128f, 64f), (fitted.x, fitted.y, fitted.width, fitted.height));
        }
        finally { Screen.width = 1280; }
    }
}
