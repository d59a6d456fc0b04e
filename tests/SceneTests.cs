/*
 * Builds the example scene from a temporary prefs file, drives it with text commands, and checks
 * its status line, the console output captured in a StringWriter, the saved prefs and the scene's
 * objects. Each test gets its own prefs file and scene, and the constructor first clears static
 * GameKeys state that would otherwise carry over from an earlier test. Run empties the captured
 * output before each batch, so Printed holds only what the latest batch printed. Parallel runs are
 * switched off for the assembly, since every test redirects the shared Console and relies on the
 * same statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds the example's scene and drives it with the example's commands.</summary>
public class SceneTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, so the scene starts as on a first launch; Dispose
    /// deletes it.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new();
    /// <summary>
    /// Kept so Dispose can put the real console back after the test has redirected it.
    /// </summary>
    readonly TextWriter console = Console.Out;
    ExampleScene scene;

    public SceneTests()
    {
        Console.SetOut(output);
        GameKeys.achievementDic.Clear();
        GameKeys.BackgroundScroll1 = GameKeys.BackgroundScroll2 = GameKeys.BackgroundScroll3 = default;
        // With false the scene keeps what the prefs file holds; passing true, as the first test
        // shows, zeroes coins and play count but keeps the best score.
        scene = new ExampleScene(prefs, false);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>Runs the commands and returns the last status line; Printed then holds what they printed.</summary>
    string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        string status = null;
        // The status of the last command wins; with no commands the result stays null.
        foreach (var command in commands) status = scene.Run(command);
        return status;
    }

    string Printed => output.ToString();
    static GameObject Tagged(string tag) => GameObject.FindWithTag(tag);

    string SettleOn(string tag, int dx)
    {
        // Tapping Button2 first leaves SwipeCamera.ScrollEnable true again, which the row test
        // needs after switching it off, so the drag moves the row; the 300 waits let the fling and
        // the snap to a character finish.
        Run("tap Button2", "drag " + tag + " " + dx);
        return Run("wait 300");
    }

    [Fact]
    public void SavedGameIsFilledOnFirstStartKeptLaterAndResetByClearPref()
    {
        // A first start owns the first two of 26 characters and leaves the other 24 locked.
        Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray(GameKeys.kPrefPlayerCharacters).Take(2));
        Assert.Equal(24, PlayerPrefsX.GetBoolArray(GameKeys.kPrefPlayerCharacters).Count(b => !b));
        Assert.Equal(50, PlayerPrefsX.GetIntArray(GameKeys.kPrefPlayerPrices)[2]);
        Assert.Equal(GameKeys.NewCharacterPopUpCount, PlayerPrefs.GetInt(GameKeys.kPrefCharacterPopupCount));
        Run("coins 70", "score 150", "gameover");
        PlayerPrefs.Save(); // as Unity does when the application quits
        // A new scene on the same file with false must show the saved 70 coins, best 150 and one
        // game played.
        scene = new ExampleScene(prefs, false);
        Assert.Contains("coins 070 | BEST - 150 | PLAYED - 1 | sound on | character 1", scene.Status());
        scene = new ExampleScene(prefs, true);
        Assert.Contains("coins 000 | BEST - 150 | PLAYED - 0", scene.Status());
    }

    [Fact]
    public void LabelsShowTheSavedGameAndEscapeQuits()
    {
        Assert.StartsWith("score 000 | coins 000 | BEST - 0 | PLAYED - 0", scene.Status());
        Run("key escape");
        Assert.Contains("Application.Quit", Printed);
    }

    [Fact]
    public void ScoreReportsOnlyTheHighestMilestoneNotYetReported()
    {
        // 250 passes both the 100 and the 200 milestone, yet only the higher key is printed.
        Assert.StartsWith("score 250", Run("score 250"));
        Assert.Contains(GameKeys.kPrefAchivPoint200, Printed);
        Assert.DoesNotContain(GameKeys.kPrefAchivPoint100, Printed);
        Run("score 1");
        // The 200 milestone is not printed again, since it was already reported.
        Assert.DoesNotContain(GameKeys.kPrefAchivPoint200, Printed);
    }

    [Fact]
    public void CoinsAreSavedAtOnceAndTheLabelCountsAUnitAFrame()
    {
        Run("coins 30");
        // The prefs file stores each key and value separated by a tab, and the coins are there
        // before any frame runs.
        Assert.Contains("GameCoins\t30", File.ReadAllText(prefs));
        Assert.Contains("coins 030", Run("wait 1"));
        // The label moves one unit a frame towards the target: from 30 towards 20, four waits give
        // 26, and the next ten waits stop at 20 after six.
        Assert.Contains("coins 026", Run("coins -10", "wait 4"));
        Assert.Contains("coins 020", Run("wait 10"));
    }

    [Fact]
    public void GameOverCountsTheGameSavesTheBestAndReportsMilestones()
    {
        Assert.Contains("BEST - 120 | PLAYED - 1", Run("score 120", "gameover"));
        Assert.Contains("Social.ReportScore 120 to " + GameKeys.leaderboard_high_score, Printed);
        Assert.Equal(120, PlayerPrefs.GetInt(GameKeys.kPrefGameHighScore));
        // The lower score does not replace the best of 120.
        Assert.Contains("BEST - 120", Run("score -100", "gameover"));
        // From 99, the next game over makes the count 100, which reports the 100-games
        // achievement; 499 does the same for 500.
        PlayerPrefs.SetInt(GameKeys.kPrefGamePlayCount, 99);
        Run("gameover");
        Assert.Contains(GameKeys.kPrefAchivGames100, Printed);
        PlayerPrefs.SetInt(GameKeys.kPrefGamePlayCount, 499);
        Run("gameover");
        Assert.Contains(GameKeys.kPrefAchivGames500, Printed);
    }

    [Fact]
    public void RateUsOpensAfterFifteenGamesBlocksTouchesAndClosesByRateOrLater()
    {
        var fifteen = Enumerable.Repeat("gameover", 15).ToArray();
        // Fourteen games leave no popup; the fifteenth opens the rate-us popup.
        Assert.Contains("popup none", Run(fifteen.Skip(1).ToArray()));
        Assert.Contains("popup rate-us", Run("gameover"));
        // While the popup is open, the tap reaches no button, so no leaderboard call is printed.
        Run("tap Button2");
        Assert.DoesNotContain("Leaderboard", Printed);
        Assert.Contains("popup none", Run("later"));
        // Choosing later resets the rate count to zero, so another fifteen games open the popup
        // again.
        Assert.Equal(0, PlayerPrefs.GetInt(GameKeys.kPrefGameRateCount));
        Assert.Contains("popup rate-us", Run(fifteen));
        Assert.Contains("popup none", Run("rate"));
        Assert.Contains("Application.OpenURL " + GameKeys.TinyURL, Printed);
        // After rating, fifteen more games bring no popup.
        Assert.Contains("popup none", Run(fifteen));
    }

    [Fact]
    public void UnlockCharacterPopUpOpensOnlyWhenALockedCharacterIsAffordable()
    {
        // 49 coins buy nothing; one more makes 50, the price of the third character, which a first
        // start leaves locked.
        Assert.Contains("popup none", Run("coins 49", "gameover"));
        Assert.Contains("popup unlock-character", Run("coins 1", "gameover"));
        Run("tap Button2");
        // Taps are blocked under this popup too, so nothing at all is printed.
        Assert.Empty(Printed);
        Assert.Contains("popup none", Run("close"));
    }

    [Fact]
    public void ButtonsDoTheirJobAndTheTapSoundFollowsTheSoundSetting()
    {
        Run("tap Button1", "tap Button2", "tap Button3", "tap Button4");
        Assert.Contains("ShowAchievementsUI", Printed);
        Assert.Contains("ShowLeaderboardUI", Printed);
        // The tweet text carries the current score of 0.
        Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=I%20scored%200%20in%20SKYBALL%21%20https%3A%2F%2Fplay", Printed);
        Assert.EndsWith("OpenURL " + GameKeys.TinyURL, Printed.Split('\n', StringSplitOptions.RemoveEmptyEntries).Last());
        Assert.Contains("sound off", Run("tap Button5"));
        Run("tap Button7", "tap ButtonBack");
        // Button7 and ButtonBack each load level 0; splitting on the text and subtracting one
        // counts the occurrences.
        Assert.Equal(2, Printed.Split("LoadLevel 0").Length - 1);
        // No tap sound is played while sound is off.
        Assert.DoesNotContain("AudioSource.Play", Printed);
        // After Button8, the Button1 tap opens no achievements and nothing loads at once; level 2
        // loads only within the next 40 waits.
        Assert.Contains("sound on", Run("tap Button5", "tap Button8", "tap Button1"));
        Assert.DoesNotContain("ShowAchievementsUI", Printed);
        Assert.DoesNotContain("LoadLevel", Printed);
        Run("wait 40");
        Assert.Contains("Application.LoadLevel 2", Printed);
    }

    [Fact]
    public void APressedButtonGrowsAndStopsScrollingAndSlidingOffCancels()
    {
        var button = Tagged("Button4");
        // The pointer is placed on the button's screen point so the scene's touch handling finds
        // it without a tap command.
        Input.mousePosition = scene.camera.WorldToScreenPoint(button.transform.position);
        Input.mouseHeld = true;
        Run("wait 40");
        // Holding the press grows the button to 1.2 and stops the row from scrolling.
        Assert.Equal(1.2f, button.transform.localScale.x, 3);
        Assert.False(SwipeCamera.ScrollEnable);
        // Dragging away from the held button cancels it: no link opens, the scale returns to 1 and
        // scrolling is enabled again.
        Run("drag Button4 200", "wait 20");
        Assert.DoesNotContain("OpenURL", Printed);
        Assert.Equal(1f, button.transform.localScale.x, 3);
        Assert.True(SwipeCamera.ScrollEnable);
    }

    [Fact]
    public void RewardedVideoCreditsCoinsFromEitherNetworkAndNothingWithoutAVideo()
    {
        int adColony = 0, chartboost = 0;
        // Each tap credits one network or the other; up to 40 taps are tried until both have paid
        // at least once.
        for (int i = 0; i < 40 && (adColony == 0 || chartboost == 0); i++)
        {
            Run("tap Button6");
            adColony += Printed.Contains("AdColony rewarded") ? 1 : 0;
            chartboost += Printed.Contains("Chartboost rewarded") ? 1 : 0;
        }
        Assert.True(adColony > 0 && chartboost > 0);
        // AdColony pays 10 coins and Chartboost 20, so three and two rewards give 30 + 40 = 70.
        Assert.Equal(10 * adColony + 20 * chartboost, PlayerPrefs.GetInt(GameKeys.kPrefCoins));
        AdColony.Configure("1.0", GameKeys.AdColonyAPIKey);
        Chartboost.cached = false;
        // With AdColony configured again and Chartboost.cached cleared, the two taps must change
        // neither the output nor the coins.
        int coins = scene.game.coin;
        Run("tap Button6", "tap Button6");
        Assert.DoesNotContain("rewarded", Printed);
        Assert.Equal(coins, scene.game.coin);
    }

    [Fact]
    public void TheRowScrollsFlingsStaysInBoundsAndSettlesOnTheCentredCharacter()
    {
        SwipeCamera.ScrollEnable = false;
        // With scrolling off the drag does nothing: the camera stays at the left bound -51 with
        // Char1 centred.
        Assert.Contains("camera x -51.00 | centre Char1", Run("drag Char1 -200", "wait 100"));
        // The asserted positions fit characters 3.875 apart: -51 + 5 × 3.875 = -31.625, shown as
        // -31.63 for Char6, and -51 + 24 × 3.875 = 42 for Char25, so a large fling either way
        // stops at the end of the row.
        Assert.Contains("camera x -31.63 | centre Char6", SettleOn("Char1", -200));
        Assert.Contains("camera x 42.00 | centre Char25", SettleOn("Char6", -3000));
        Assert.Contains("camera x -51.00 | centre Char1", SettleOn("Char25", 3000));
    }

    [Fact]
    public void TheCentredCharacterZoomsAndShowsItsPriceWhenLocked()
    {
        // Char1 is owned from the start, so no price shows.
        Assert.DoesNotContain("buy", scene.Status());
        Assert.EndsWith("centre Char6 | buy 100", SettleOn("Char1", -200));
        // The centred character is scaled to 3 at height 0, while the others stay at scale 2 and
        // height 5.
        Assert.Equal((3f, 0f), (Tagged("Char6").transform.localScale.x, Tagged("Char6").transform.position.y));
        Assert.Equal((2f, 5f), (Tagged("Char1").transform.localScale.x, Tagged("Char1").transform.position.y));
    }

    [Fact]
    public void CharactersAreSelectedOrBoughtWhenTheCoinsPay()
    {
        PlayerPrefs.SetInt(GameKeys.kPrefPlayerIndex, 3);
        Assert.Contains("character 1", Run("tap Char1"));
        // Indices 0 to 10 are owned except 6, which stays locked at a price of 100.
        var owned = Enumerable.Range(0, 26).Select(i => i < 11 && i != 6).ToArray();
        PlayerPrefsX.SetBoolArray(GameKeys.kPrefPlayerCharacters, owned);
        SettleOn("Char1", -200);
        // 99 coins cannot pay for it, so the tap and the buy leave character 1 selected and the
        // price showing.
        Assert.EndsWith("character 1 | popup none | camera x -31.63 | centre Char6 | buy 100", Run("coins 99", "wait 1", "tap Char6", "tap ButtonBuy"));
        // With 100 coins the buy selects character 6 and hides the price; the coin label still
        // shows 100, because it counts down one unit a frame.
        Assert.EndsWith("coins 100 | BEST - 0 | PLAYED - 0 | sound on | character 6 | popup none | camera x -31.63 | centre Char6", Run("coins 1", "tap ButtonBuy"));
        // The purchase brings the owned count to eleven, which reports the ten-balls achievement.
        Assert.Contains(GameKeys.kPrefAchivBalls10, Printed);
        Assert.Contains("coins 000", Run("wait 100"));
        Assert.True(PlayerPrefsX.GetBoolArray(GameKeys.kPrefPlayerCharacters)[6]);
        PlayerPrefsX.SetBoolArray(GameKeys.kPrefPlayerCharacters, Enumerable.Range(0, 26).Select(i => i != 7).ToArray());
        // Owning everything but index 7 and unlocking it for 0 coins completes the set.
        scene.game.UpdateAndUnlockChaaracterPref(7, 0);
        Assert.Contains(GameKeys.kPrefAchivBallsAll, Printed);
    }

    [Fact]
    public void ThemesFadeTheColoursAndChangeTheTileTexture()
    {
        var tile = Tagged("Background1").GetComponent<Renderer>().sharedMaterial;
        var first = tile.GetTexture("_MainTex");
        Run("theme", "theme", "theme");
        // After three theme commands the tile texture is still the first one.
        Assert.Same(first, tile.GetTexture("_MainTex"));
        Run("theme", "wait 2000");
        // The tile texture name ends in "_" and the index of its theme, which is used to look up
        // that theme's colours.
        int index = int.Parse(tile.GetTexture("_MainTex").name.Split('_')[^1]);
        Assert.True(ThemeManager.themeColor[index].mainColor == GameKeys.MAINCOLOR);
        Assert.True(GameKeys.MAINCOLOR == Tagged("Button1").GetComponent<Renderer>().sharedMaterial.color);
        Assert.True(GameKeys.MAINCOLOR == tile.color);
        Assert.True(GameKeys.MAINCOLOR == scene.game.textScore.color);
        // The score shadow uses the primary colour multiplied by itself and halved.
        Assert.True(GameKeys.PRIMERYCOLOR * GameKeys.PRIMERYCOLOR / 2f == scene.game.textScore.GetComponent<Shadow>().effectColor);
        var testing = new GameObject("ThemeTesting").AddComponent<ThemeManager>();
        testing.themeClrs = ThemeManager.themeColor; // isTesting as it defaults: theme 0 at once
        Run("wait 1");
        Assert.True(ThemeManager.themeColor[0].mainColor == GameKeys.MAINCOLOR);
    }

    [Fact]
    public void BackgroundsScrollByTagPingPongAndTheBonusTextFadesAway()
    {
        var offset = Tagged("Background2").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        var cloudOffset = scene.cloud.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        Run("wait 150");
        // Background2's texture offset advances 5/60 each frame, so 150 frames add 12.5.
        Assert.Equal(offset.x + 150 * 5f / 60, Tagged("Background2").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x, 3);
        // The cloud's texture offset does not move; only its position does, and the ranges over
        // 150, 310 and 610 frames fit a ping-pong between about 0 and 20.
        Assert.Equal(cloudOffset.x, scene.cloud.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x);
        Assert.InRange(scene.cloud.transform.position.x, 9, 11);
        Assert.True(scene.bonusText.GetComponent<TextMesh>().color.a < 0.5f);
        Run("wait 160");
        Assert.InRange(scene.cloud.transform.position.x, 18, 20);
        // Compared with == rather than Assert.Null, because Unity's equality treats a destroyed
        // object as null while the reference itself is not null.
        Assert.True(scene.bonusText == null);
        Run("wait 300");
        Assert.InRange(scene.cloud.transform.position.x, 0, 2);
    }

    [Fact]
    public void KAndSSaveScreenshotsOfTheScreen()
    {
        string test = Application.dataPath + "/../testscreen-0.png";
        foreach (var f in Directory.GetFiles(".", "screenshot*.png").Append(test)) File.Delete(f);
        // An existing screenshot1.png makes the S key write screenshot2.png instead.
        File.WriteAllText("screenshot1.png", "");
        Run("key k", "wait 2", "key s");
        // K saves at 414 pixels wide and S at 1242, three times that.
        Assert.Equal(414, Width(test));
        Assert.Equal(1242, Width("screenshot2.png"));
    }

    /// <summary>
    /// A PNG starts with an 8-byte signature and the 4-byte length and 4-byte type of the IHDR
    /// chunk, so the big-endian width sits at byte 16.
    /// </summary>
    static int Width(string png) => System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(File.ReadAllBytes(png).AsSpan(16));

    [Fact]
    public void WorldToScreenPosKeepsAButtonAtItsViewportPoint()
    {
        var screen = scene.camera.WorldToScreenPoint(Tagged("Button1").transform.position);
        SettleOn("Char1", -200);
        // Screen points are compared as strings, so their rounded forms must match after the
        // camera has moved to Char6.
        Assert.Equal(screen.ToString(), scene.camera.WorldToScreenPoint(Tagged("Button1").transform.position).ToString());
        Assert.Equal("(41.4, 73.6, 0.25)", screen.ToString());
    }
}
