/*
 * Whole-game flows run across the Intro, AnaMenu and Oyun scenes. They cover unlocking and
 * starting a boss fight from the menu, saving and reloading progress, series mode, pause and the
 * shop, the music toggles, and the reset after a save entry is changed from outside. Each test
 * seeds ObscuredPrefs or PlayerPrefs, loads a scene with Start or GM messages, and advances time.
 * It then reads components by object name. Exists reports only whether GameObject.Find returns
 * something for the name.
 */
using System.Linq;
using System.Net;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Boss league, game start and saved progress, pause and leaving, music settings, anti-cheat.</summary>
public class GameFlowTests : Harness
{

    static bool Exists(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void BeatenBossIsUnlockedChosenAndFought()
    {
        Story();
        // Killing boss 3 and then leaving to the menu unlocks boss 3 only: a white icon and no
        // lock. Boss 2 keeps its black icon and lock.
        Run("send GM BossOlduruldu_3", "send GM AnaMenuCik", "wait 0.1");
        Assert.Equal("AnaMenu", Engine.LoadedScene);
        Run("wait 0.1");
        Assert.Equal(Color.white, Get<UITexture>("Boss3Icon").color);
        Assert.False(Exists("Boss3Kilit"));
        Assert.Equal(Color.black, Get<UITexture>("Boss2Icon").color);
        Assert.True(Exists("Boss2Kilit"));

        // A click turns the chosen boss green and moves the fight button onto it.
        Run("send Boss3 OnClick", "wait 0.1");
        Assert.Equal(Color.green, Get<UISprite>("Boss3").color);
        Assert.Equal(Find("Boss3").transform.position, Find("BossFightButon").transform.position);

        // The fight saves OyunModu 2 and spawns boss 3 within 0.5 of BossSpawn1. BossFightSpawner
        // is on and LevelManageri is off.
        Run("send BossLig BossFight", "wait 0.3");
        Assert.Equal("Oyun", Engine.LoadedScene);
        Assert.Equal(2, ObscuredPrefs.GetInt("OyunModu"));
        Assert.True(Vector3.Distance(Find("BossSpawn1").transform.position, Find("BOSS_3_Tivorlu(Clone)").transform.position) < 0.5f);
        Assert.True(Get<BossFightSpawner>("GM").enabled);
        Assert.False(Get<LevelManageri>("GM").enabled);
    }

    [Fact]
    public void AnotherClickMovesTheChoiceAndNoChoiceSpawnsNothing()
    {
        // The unlocks are written between a bare Start and the menu load, so the menu reads both
        // bosses as unlocked.
        Start();
        ObscuredPrefs.SetInt("BOSS1", 1);
        ObscuredPrefs.SetInt("BOSS2", 1);
        Start("AnaMenu");
        Run("send Boss1 OnClick", "wait 0.1", "send Boss2 OnClick", "wait 0.1");
        Assert.Equal(Color.white, Get<UISprite>("Boss1").color);
        Assert.Equal(Color.green, Get<UISprite>("Boss2").color);
        Assert.Equal(Find("Boss2").transform.position, Find("BossFightButon").transform.position);

        // A fresh menu has no boss chosen, so starting a fight spawns no clone within 3 s.
        Start("AnaMenu");
        Run("send BossLig BossFight", "wait 3");
        Assert.Equal("Oyun", Engine.LoadedScene);
        Assert.DoesNotContain(Engine.Objects, g => g.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void ProgressIsSavedAndReadBackAfterARestart()
    {
        Story();
        var gm = Get<OyunMenejeri>("GM");
        gm.Level = 7; gm.OlenKurtMagazaPoint = 120; gm.HP25 = 2; gm.HP50 = 1;
        gm.SilahTuru = 3; gm.TabancaSarjorSayisi = 4; gm.PompaliSarjorSayisi = 5; gm.G3SarjorSayisi = 6;
        // Kaydet saves the eight values. The next Start("Oyun") must read them all back, show
        // level 7 on the counter and bring both pistols.
        Run("send GM Kaydet");

        Start("Oyun");
        Run("wait 0.1");
        gm = Get<OyunMenejeri>("GM");
        Assert.Equal(new[] { 7, 120, 2, 1, 3, 4, 5, 6 }, new int[] { gm.Level, gm.OlenKurtMagazaPoint, gm.HP25, gm.HP50,
            gm.SilahTuru, gm.TabancaSarjorSayisi, gm.PompaliSarjorSayisi, gm.G3SarjorSayisi });
        Assert.True(Exists("Tabanca_1") && Exists("Tabanca_2"));
        Assert.Equal("7", Get<UILabel>("KurtSayaci").text);
    }

    [Fact]
    public void SavedWaveIsCappedAtForty()
    {
        // A saved wave of 55 loads as level 40.
        Story(("Wave", 55));
        Assert.Equal(40, (int)Get<OyunMenejeri>("GM").Level);
    }

    [Fact]
    public void SeriesModeStartsFreshWithTheKatana()
    {
        Start();
        ObscuredPrefs.SetInt("OyunModu", 1);
        ObscuredPrefs.SetInt("Wave", 7);
        ObscuredPrefs.SetInt("SilahTuru", 3);
        Start("Oyun");
        // The default proxy is changed only for the first frames and restored right after, so the
        // change does not carry into later tests.
        IWebProxy offline = WebRequest.DefaultWebProxy;
        WebRequest.DefaultWebProxy = new WebProxy(Game.Server.Url);
        Run("wait 0.1");
        WebRequest.DefaultWebProxy = offline;
        Assert.Equal(1f, Time.timeScale);
        var gm = Get<OyunMenejeri>("GM");
        // Series mode ignores the saved wave and weapon. It starts at level 1 with weapon 0, shows
        // an infinite counter, turns the shop button off, has no ulti button and offers RewardHP.
        Assert.Equal(1, (int)gm.Level);
        Assert.Equal(0, (int)gm.SilahTuru);
        Assert.Equal("∞", Get<UILabel>("KurtSayaci").text);
        Assert.True(Get<NetBaglantisi>("GM").enabled);
        Assert.False(Get<BoxCollider>("DukkanButon").enabled);
        Assert.False(Exists("UltiButon"));
        Assert.True(Exists("RewardHP"));

        // DAMAGE 101 ends the game within two frames. The saved Wave 7 and SilahTuru 3 remain as
        // they were.
        Get<MahlukAnaKontrol>("Mahluk").DAMAGE = 101;
        Run("wait 0.04");
        Assert.True(gm.OyunBitti);
        Assert.Equal((7, 3), (ObscuredPrefs.GetInt("Wave"), ObscuredPrefs.GetInt("SilahTuru")));
    }

    [Fact]
    public void PauseShopRestartAndBackToMenu()
    {
        Story();
        // Pause toggles: the first call stops time and audio and shows the menu, the second undoes
        // both.
        Run("send GM Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(">", Get<UILabel>("PauseCizgi").text);
        Assert.Equal(1f, Get<TweenAlpha>("PauseMenu").value);
        Run("send GM Pause");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal("||", Get<UILabel>("PauseCizgi").text);
        Assert.Equal(0f, Get<TweenAlpha>("PauseMenu").value);

        Run("send GM DukkanCamAC");
        Assert.True(Get<Camera>("DukkanCam").enabled);
        Assert.Equal(1f, Get<TweenAlpha>("DukkanPanel").value);
        Run("send GM DukkanCamAC");
        Assert.False(Get<Camera>("DukkanCam").enabled);

        var gm = Get<OyunMenejeri>("GM");
        // Restart while paused builds a new GM and puts time back to 1.
        Run("send GM Pause", "send GM Restart", "wait 0.02");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(gm, Get<OyunMenejeri>("GM"));

        // Leaving for the menu at level 3 saves Wave 3 and restores normal time.
        Get<OyunMenejeri>("GM").Level = 3;
        Run("send GM Pause", "send GM AnaMenuCik", "wait 0.02");
        Assert.Equal("AnaMenu", Engine.LoadedScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, ObscuredPrefs.GetInt("Wave"));
    }

    [Fact]
    public void MusicTogglesAreSavedAndTurnTheMusicOffAndOn()
    {
        Story();
        // Turning both toggles off writes 1 to both keys. After a reload both show unchecked and
        // the music stays off.
        Run("send MuzikToggle OnClick", "send GecisMuzikToggle OnClick", "wait 0.1");
        Assert.False(Get<music>("Muzik").enabled);
        Assert.False(Get<AudioSource>("Muzik").enabled);
        Assert.Equal(1, ObscuredPrefs.GetInt("Muzik"));
        Assert.Equal(1, ObscuredPrefs.GetInt("WaveMuzik"));

        Start("Oyun");
        Run("wait 0.1");
        Assert.False(Get<UIToggle>("MuzikToggle").value);
        Assert.False(Get<UIToggle>("GecisMuzikToggle").value);
        Assert.False(Get<AudioSource>("Muzik").enabled);
        Get<AudioSource>("Muzik").volume = 0.2f;
        // Turning the music back on enables it, writes 0 and resets the volume from 0.2 to 1.
        Run("send MuzikToggle OnClick", "wait 0.1");
        Assert.True(Get<music>("Muzik").enabled);
        Assert.True(Get<AudioSource>("Muzik").enabled);
        Assert.Equal(1f, Get<AudioSource>("Muzik").volume);
        Assert.Equal(0, ObscuredPrefs.GetInt("Muzik"));
    }

    [Fact]
    public void AnEntryAlteredFromOutsideResetsProgress()
    {
        Start();
        ObscuredPrefs.SetInt("MagazaPoint", 300);
        ObscuredPrefs.SetInt("3Hak", 2);
        ObscuredPrefs.SetInt("Giyilen", 3);
        // Wave is written here as a plain PlayerPrefs string, outside ObscuredPrefs. Loading Oyun
        // then resets Wave to 1, MagazaPoint and 3Hak to 0 and Giyilen to 1, and the kill shop
        // points start at 0.
        PlayerPrefs.SetString("Wave", "12");
        Start("Oyun");
        Run("wait 0.1");
        Assert.Equal(new[] { 1, 0, 0, 1 }, new[] { "Wave", "MagazaPoint", "3Hak", "Giyilen" }.Select(k => ObscuredPrefs.GetInt(k)));
        Assert.Equal(0, (int)Get<OyunMenejeri>("GM").OlenKurtMagazaPoint);
    }
}
