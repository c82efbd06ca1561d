/*
 * Drives the story scene through the harness's scripted commands, where "wait" advances game time
 * and "send" delivers a message to a named object, and checks the game's state after each step.
 * The tests cover wave spawning and the countdown between waves, ads every fourth wave, boss
 * levels, wave music and the tutorial. Each test starts with Story or Start. It reads state
 * through Get, Count, Exists and ObscuredPrefs. ClearWave is shared by several tests and leaves
 * the game at the start of the countdown.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Story waves and the tutorial.</summary>
public class WaveTests : Harness
{
    /// <summary>
    /// The "(Clone)" suffix matches only spawned copies of the knife terrorist, not the prefab
    /// itself.
    /// </summary>
    const string Enemy = "Teror1Bicak(Clone)";


    /// <summary>
    /// Only objects active in the hierarchy are counted, so ones that are deactivated but still
    /// listed in Engine.Objects do not count.
    /// </summary>
    static int Count(string name) { return Engine.Objects.Count(g => g.name == name && g.activeInHierarchy); }

    /// <summary>Kills each knife terrorist as it comes, until the countdown to the next wave runs.</summary>
    static void ClearWave()
    {
        var lvl = Game.Find("GM").GetComponent<LevelManageri>();
        // At most 300 passes of at least 0.1 s each, so a wave that never ends stops the loop and
        // the caller's asserts fail instead of hanging.
        for (int i = 0; i < 300 && !lvl.GecisW; i++)
        {
            // Each pass kills at most one enemy. The short wait before the send lets the previous
            // kill settle.
            if (GameObject.Find(Enemy) != null) Run("wait 0.02", "send " + Enemy + " Geber");
            Run("wait 0.1");
        }
    }

    [Fact]
    public void AWaveSpawnsByItsListsThenCountsDownToTheNext()
    {
        Story();
        Run("wait 4");
        Assert.Equal(2, Count(Enemy));
        // After both first enemies are killed, 2 s of play leaves one active, so the wave has
        // produced a further enemy.
        Run("send " + Enemy + " Geber", "wait 0.02", "send " + Enemy + " Geber", "wait 2");
        Assert.Equal(1, Count(Enemy));
        Run("send " + Enemy + " Geber", "wait 0.1");
        // Killing the last enemy of wave 1 sets GecisW, shows NextWave at full alpha and starts
        // the timer label at 7.
        Assert.True(Get<LevelManageri>("GM").GecisW);
        Assert.Equal(1f, Get<TweenAlpha>("NextWave").value);
        Assert.Equal("7", Get<UILabel>("TimerLabel").text);

        // After the 7-second countdown, Level and the saved Wave both read 2. OlenKurtMagazaPoint
        // must equal 3 + 2 * 5 = 13.
        Run("wait 7");
        var gm = Get<OyunMenejeri>("GM");
        Assert.Equal(2, (int)gm.Level);
        Assert.Equal(2, ObscuredPrefs.GetInt("Wave"));
        Assert.Equal(3 + 2 * 5, (int)gm.OlenKurtMagazaPoint);
        Assert.Equal(0f, Get<TweenAlpha>("NextWave").value);
        Run("wait 2");
        Assert.Equal(1, Count(Enemy));
    }

    [Fact]
    public void EveryFourthWaveShowsAnAdWhenOneIsReady()
    {
        Story();
        // Each 8 s wait is longer than the 7 s countdown, so every loop pass starts the next wave.
        for (int wave = 1; wave <= 3; wave++) { ClearWave(); Run("wait 8"); }
        Assert.Equal(0, Advertisement.Shown);
        // The check runs right after the fourth wave is cleared, before its countdown ends.
        ClearWave();
        Assert.Equal(1, Advertisement.Shown);

        Story();
        Advertisement.Ready = false;
        // Ready is false here, so four full waves show no ad and end at Level 5.
        for (int wave = 1; wave <= 4; wave++) { ClearWave(); Run("wait 8"); }
        Assert.Equal(0, Advertisement.Shown);
        Assert.Equal(5, (int)Get<OyunMenejeri>("GM").Level);
    }

    /// <summary>
    /// Index n - 1 holds the boss for wave n * 5, so index 7 is the wave-40 boss.
    /// </summary>
    static readonly string[] Bosses = { "BOSS_1(Clone)", "BOSS_2_FAKO(Clone)", "BOSS_3_Tivorlu(Clone)", "BOSS_4_Maymun(Clone)",
        "BOSS_BorkinElvon(Clone)", "Boss_6_Cihatci(Clone)", "Boss_7_KarayilanOC(Clone)", "Bos_Apollo_8(Clone)" };

    [Fact]
    public void EveryFifthLevelBringsItsBossAndPastFortyTheEndPanel()
    {
        for (int n = 1; n <= 8; n++)
        {
            Story(("Wave", n * 5));
            // Sequence equality requires exactly one object whose tag starts with "BOSS_", with
            // the expected name.
            Assert.Equal(new[] { Bosses[n - 1] }, Engine.Objects.Where(g => g.tag.StartsWith("BOSS_")).Select(g => g.name));
            Assert.True(Get<OyunMenejeri>("GM").BossFight);
        }
        // The loop leaves the game at wave 40.
        Run("wait 3");
        Assert.Equal(0, Get<OyunMenejeri>("GM").SpawnedKurtTemp);
        Assert.Equal(0f, Get<TweenAlpha>("OyunBittiPanel").value);

        // Zeroing DAMAGEBOSS on the wave-40 boss must, within 0.1 s, raise Level to 41, save BOSS8
        // as 1 and show OyunBittiPanel.
        Find(Bosses[7]).GetComponent<Boss_8_Kontrol>().DAMAGEBOSS = 0;
        Run("wait 0.1");
        Assert.Equal(41, (int)Get<OyunMenejeri>("GM").Level);
        Assert.Equal(1, ObscuredPrefs.GetInt("BOSS8"));
        Assert.Equal(1f, Get<TweenAlpha>("OyunBittiPanel").value);
    }

    [Fact]
    public void WaveMusicFadesInTheCountdownUnlessSwitchedOff()
    {
        Story();
        var muzik = Get<AudioSource>("Muzik");
        ClearWave();
        Run("wait 0.3");
        // 0.3 s into the countdown the volume is 0, and by the end of the 7 s countdown it is back
        // at 1.
        Assert.Equal(0f, muzik.volume);
        Run("wait 7");
        Assert.Equal(1f, muzik.volume);

        // With WaveMuzik saved as 1, the volume stays at 1 during the countdown.
        Story(("WaveMuzik", 1));
        ClearWave();
        Run("wait 0.3");
        Assert.Equal(1f, Get<AudioSource>("Muzik").volume);
    }

    static bool Exists(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void TurkishStoryModeRunsTheTutorialToItsEnd()
    {
        Start("AnaMenu");
        // No DilDegis is sent, unlike the English test, so HikayeModu loads "Oyun" in tutorial
        // mode, with the wave objects absent and LevelManageri disabled.
        Run("wait 0.1", "send MenuManager HikayeModu", "wait 0.4");
        Assert.Equal("Oyun", Engine.LoadedScene);
        Assert.False(Exists("Muzik") || Exists("PauseButon") || Exists("AtakO") || Exists("UltiButon"));
        Assert.False(Get<LevelManageri>("GM").enabled);
        Run("wait 1.8");
        // 2.3 s after start TutorMenu is still transparent, and by 2.5 s it is fully shown.
        Assert.Equal(0f, Get<TweenAlpha>("TutorMenu").value);
        Run("wait 0.2");
        Assert.Equal(1f, Get<TweenAlpha>("TutorMenu").value);
        Run("wait 1");
        Assert.True(Exists("Tut1"));

        // Each step message must bring up the next step's prompt, and the step's terrorist is
        // killed with its own message.
        Run("send GM Tut_1_Bitti", "wait 1.1");
        Assert.True(Exists("Tut2") && Exists("Tut_1_Teror"));
        Run("send GM Tut_2Bitti", "send Tut_1_Teror Geber", "wait 0.1");
        Assert.True(Exists("AtakO") && Exists("Tut3_yazi"));
        Run("send GM Teror2At", "wait 0.1", "send Tut_2_Teror Geber2", "wait 0.1");
        Assert.True(Exists("Tut4_Yazi"));
        Run("send GM Teror3At", "wait 0.1", "send Tut_3_Teror Geber3", "wait 0.1");
        Assert.True(Exists("AtakX") && Exists("Tut5_Yazi"));
        Run("send GM f16ac", "wait 0.1", "send GM MilitanBombala", "send Tut_Bomba_Teror OnTriggerEnter TerorBombasi", "wait 0.1");
        Assert.True(Exists("UltiButon") && Exists("Tut6_Yazi"));
        // Kills made during the tutorial leave OlenKurt at 0.
        Assert.Equal(0, (int)Get<OyunMenejeri>("GM").OlenKurt);

        Run("send GM TutorBitti");
        Assert.Equal(1, ObscuredPrefs.GetInt("Egitim"));
        // Once Egitim is saved, TutorTamamla plus 2 s removes TutorMenu, enables LevelManageri and
        // starts wave 1 with two enemies.
        Run("send GM TutorTamamla", "wait 2");
        Assert.False(Exists("TutorMenu"));
        Assert.True(Exists("Muzik") && Exists("PauseButon"));
        Assert.True(Get<LevelManageri>("GM").enabled);
        Assert.Equal(1, (int)Get<OyunMenejeri>("GM").Level);
        Assert.Equal(2, Count(Enemy));
    }

    [Fact]
    public void EnglishStoryModeGoesStraightToWaves()
    {
        Start("AnaMenu");
        // DilDegis before HikayeModu skips the tutorial: 2.4 s later TutorBaslat is disabled and
        // wave 1 already has two enemies.
        Run("wait 0.1", "send MenuManager DilDegis", "send MenuManager HikayeModu", "wait 0.4", "wait 2");
        Assert.False(Get<TutorBaslat>("GM").enabled);
        Assert.True(Exists("Muzik") && Exists("PauseButon"));
        Assert.Equal(2, Count(Enemy));
    }
}
