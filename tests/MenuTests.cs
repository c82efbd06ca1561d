/*
 * Checks the intro and main menu by sending the harness's text commands, advancing time with
 * waits, and reading scene names, object states, tween alphas and saved prefs. Each test starts
 * with Start, which gives a fresh engine. Calling Start again inside one test begins a new run,
 * but a pref set just before that second Start is still read by the new run. Server answers are
 * set after Start and before any wait, so they are in place when the menu's requests are answered.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Intro, main menu, menu news from the game server.</summary>
public class MenuTests : Harness
{
    [Fact]
    public void IntroLoadsTheMenuTwoSecondsLater()
    {
        Start();
        // The two waits fall either side of the two-second mark: the scene is still Intro at 1.9 s
        // and AnaMenu by 2.1 s.
        Run("wait 1.9");
        Assert.Equal("Intro", Engine.LoadedScene);
        Run("wait 0.2");
        Assert.Equal("AnaMenu", Engine.LoadedScene);
    }

    [Fact]
    public void MenuSetsTheLanguageAndStartsStoryMode()
    {
        Start("AnaMenu");
        Run("wait 0.1");
        Assert.Equal("Türkçe", Localization.language);
        Assert.True(Find("EN").activeSelf);
        // DilDegis flips between the two languages. EN is active while Turkish is set and TR while
        // English is set, so the button on show always offers the other language.
        Run("send MenuManager DilDegis");
        Assert.Equal("English", Localization.language);
        Assert.True(Find("TR").activeSelf);
        Run("send MenuManager DilDegis");
        Assert.Equal("Türkçe", Localization.language);

        // HikayeModu2 changes scene after a delay: the scene is still AnaMenu at 0.2 s and Oyun2
        // by 0.4 s. Story mode is saved as OyunModu 0.
        Run("send MenuManager HikayeModu2", "wait 0.2");
        Assert.Equal("AnaMenu", Engine.LoadedScene);
        Run("wait 0.2");
        Assert.Equal("Oyun2", Engine.LoadedScene);
        Assert.Equal(0, ObscuredPrefs.GetInt("OyunModu"));
    }

    [Fact]
    public void SeriesModeOpensOnlyWhenUnlocked()
    {
        Start("AnaMenu");
        // With no saved SeriMod and a pasif answer, the series button's collider stays off and
        // pressing it leaves the scene unchanged.
        Game.Server.Answers["seri.php"] = "pasif";
        Run("wait 0.5", "send MenuManager SeriModu", "wait 1");
        Assert.Equal("AnaMenu", Engine.LoadedScene);
        Assert.False(Get<BoxCollider>("SeriModu").enabled);

        // SeriMod 1 is saved before the second Start, so the new run reads it. With it the
        // collider is on even though the server still answers pasif, and series mode is saved as
        // OyunModu 1.
        ObscuredPrefs.SetInt("SeriMod", 1);
        Start("AnaMenu");
        Game.Server.Answers["seri.php"] = "pasif";
        Run("wait 0.5");
        Assert.True(Get<BoxCollider>("SeriModu").enabled);
        Run("send MenuManager SeriModu", "wait 0.5");
        Assert.Equal("Oyun", Engine.LoadedScene);
        Assert.Equal(1, ObscuredPrefs.GetInt("OyunModu"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Start("AnaMenu");
        Run("send MenuManager Cikis");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MenuReadsNewsScoresAndSeriesStateFromTheServer()
    {
        Start("Intro");
        // Scores are added lowest first, and the leaderboard must list them highest first.
        Game.Server.scores.Add(("Ayse", 40));
        Game.Server.scores.Add(("Can", 90));
        Game.Server.Answers["duyuru.php"] = "Bayram etkinligi";
        Run("wait 2.5");
        var lider = Get<crLeaderboardsCS>("Leaderboard");
        Assert.Equal(Game.Server.Url + "leaderboard.php", lider.onlinePHPURL);
        Assert.Equal(("Can", 90), lider.Scores[0]);
        Assert.Equal(("Ayse", 40), lider.Scores[1]);
        Assert.Equal(1f, Get<TweenAlpha>("DuyuruPaneli").value);
        Assert.Equal("Bayram etkinligi", Get<UILabel>("DuyuruLabel").text);
        // No seri.php answer is set in this test, and the menu must report series open (SeriAcik
        // 1), showing only the open warning.
        Assert.Equal(1, Get<MenuManager>("MenuManager").SeriAcik);
        Assert.Equal(1f, Get<TweenAlpha>("UyariGrupSeriAcik").value);
        Assert.Equal(0f, Get<TweenAlpha>("UyariGrupSeriKapali").value);
    }

    [Fact]
    public void WarningsFollowTheSeriesStateAndTurkishOnly()
    {
        Start("AnaMenu");
        Game.Server.Answers["seri.php"] = "pasif";
        Run("wait 0.5");
        Assert.Equal(1f, Get<TweenAlpha>("UyariGrupSeriKapali").value);

        Start("AnaMenu");
        // Dil is set to 1 before the wait; with it the open-series warning stays at alpha 0.
        Get<MenuManager>("MenuManager").Dil = 1;
        Run("wait 0.5");
        Assert.Equal(0f, Get<TweenAlpha>("UyariGrupSeriAcik").value);
    }

    [Fact]
    public void ServerErrorsArePrintedAndTheMenuStillWorks()
    {
        Start("AnaMenu");
        // Without these answers the server returns 404. The menu must log it, leave the
        // leaderboard URL empty and the news panel hidden, still count series as open, and still
        // load Oyun through HikayeModu.
        Game.Server.Answers.TryRemove("db.php", out _);
        Game.Server.Answers.TryRemove("duyuruacikmi.php", out _);
        Run("wait 0.5");
        Assert.Contains(Engine.Log, l => l.StartsWith("404"));
        Assert.Equal("", Get<crLeaderboardsCS>("Leaderboard").onlinePHPURL);
        Assert.Equal(0f, Get<TweenAlpha>("DuyuruPaneli").value);
        Assert.Equal(1, Get<MenuManager>("MenuManager").SeriAcik);
        Run("send MenuManager HikayeModu", "wait 0.5");
        Assert.Equal("Oyun", Engine.LoadedScene);
    }
}
