/*
 * Plays story scenes and checks attacks, damage, death bookkeeping, health packs and the F16
 * strike. It does this by sending the messages that input and physics would send, such as OnPress
 * and OnTriggerStay. PlayHarness adds a name counter, a short tap on the attack button, and
 * shortcuts to the player and game manager. Tests usually set state directly (DAMAGE, UltiPuani,
 * OyunBitti, BossFight), advance time with waits, and then assert on animator bools, tween alphas,
 * labels and saved prefs. Values passed to Story are saved before Oyun loads, so the scene starts
 * from them.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Placing enemies, touching the attack button, the player and the game manager.</summary>
public abstract class PlayHarness : Harness
{
    /// <summary>
    /// Matches exact names, so instantiated copies must be counted with their (Clone) suffix.
    /// </summary>
    protected static int Count(string name) { return Engine.Objects.Count(g => g.name == name); }

    /// <summary>A short press of the attack button.</summary>
    protected static void Tap() { Run("send AtakO OnPress true", "wait 0.04", "send AtakO OnPress false", "wait 0.02"); }

    /// <summary>
    /// Looked up by name on each access, so after a second Story it returns the object in the newly
    /// loaded scene.
    /// </summary>
    protected static MahlukAnaKontrol Mahluk { get { return Get<MahlukAnaKontrol>("Mahluk"); } }

    protected static OyunMenejeri GM { get { return Get<OyunMenejeri>("GM"); } }
}

/// <summary>Attacks, damage and death, health packs, the F16 strike.</summary>
public class PlayerTests : PlayHarness
{
    [Fact]
    public void ButtonsGiveTheirAttacksAndASwingKillsTheTouchedTerrorist()
    {
        Story();
        var anim = Get<Animator>("Mahluk");
        // A long hold with no enemy in range sets Atak_3 and leaves Atak1 off.
        Run("send AtakO OnPress true", "wait 0.3", "send AtakO OnPress false", "wait 0.02");
        Assert.True(anim.GetBool("Atak_3"));
        Assert.False(anim.GetBool("Atak1"));

        Place(Prefabs.Teror1, 3, "Hedef");
        Tap();
        Assert.True(anim.GetBool("Atak1"));
        // Atak1BelKes opens the swing window, and touching Hedef inside that window must kill it.
        // The kill leaves one waist-cut corpse, counts one kill in OlenKurt and resets AtakTuru to
        // 0.
        Run("send Mahluk Atak1BelKes", "send Mahluk OnTriggerStay Hedef", "wait 0.02");
        Assert.Null(GameObject.Find("Hedef"));
        Assert.Equal(1, Count("T_1_OrtadanKesAnimLOW(Clone)"));
        Assert.Equal(1, (int)GM.OlenKurt);
        Assert.Equal(0, Mahluk.AtakTuru);

        // AtakX is refused while the first swing is still running. After Atak1BelKesti and a 0.62
        // s wait the same click sets Atak_2.
        Run("send AtakX OnClick");
        Assert.False(anim.GetBool("Atak_2"));
        Run("send Mahluk Atak1BelKesti", "wait 0.62", "send AtakX OnClick");
        Assert.True(anim.GetBool("Atak_2"));
    }

    [Fact]
    public void EachSwingWindowKillsTheWayOfTheTerroristsID()
    {
        Story();
        // Each case pairs a swing window and an enemy prefab with the corpse it must leave. The
        // grounded cut expects the T_1 corpse for both prefabs.
        var cases = new[]
        {
            ("Atak1BelKes", Prefabs.Teror1, "T_1_OrtadanKesAnimLOW"), ("Atak2Kes", Prefabs.Teror1, "T_1_UsttenKesikTerorLow"),
            ("Atak3Kes", Prefabs.Teror1, "T_1_KafaKopuk"), ("Atak2YerdeKes", Prefabs.Teror1, "T_1_Yerde_KafaKoparLow"),
            ("Atak1BelKes", Prefabs.Teror_Molotof, "T_2_OrtadanKesAnimLOW"), ("Atak2Kes", Prefabs.Teror_Molotof, "T_2_UsttenKesikTerorLow"),
            ("Atak3Kes", Prefabs.Teror_Molotof, "T_2_KafaKopuk"), ("Atak2YerdeKes", Prefabs.Teror_Molotof, "T_1_Yerde_KafaKoparLow"),
        };
        foreach (var (window, prefab, corpse) in cases)
        {
            var hedef = Place(prefab, 3, "Hedef");
            var ikinci = Place(prefab, 3, "Ikinci");
            // Contact outside any swing window must not kill.
            Run("send Mahluk OnTriggerStay Hedef", "wait 0.02");
            Assert.NotNull(GameObject.Find("Hedef"));
            int before = Count(corpse + "(Clone)");
            // Two enemies are touched in the same window, but only the first must die: one window
            // kills one enemy.
            Run("send Mahluk " + window, "send Mahluk OnTriggerStay Hedef", "send Mahluk OnTriggerStay Ikinci", "wait 0.02");
            Assert.True(hedef == null, window + " " + prefab.name);
            Assert.Equal(before + 1, Count(corpse + "(Clone)"));
            Assert.NotNull(GameObject.Find("Ikinci"));
            // The survivor is removed so it cannot be touched in the next case.
            Object.Destroy(ikinci);
        }
    }

    [Fact]
    public void FocusGroundedEnemyAndCameraZone()
    {
        Story();
        var m = Mahluk;
        var cam = Get<DemoRpgGameCS>("MainCamera");
        Run("wait 0.5");
        // Before any attack the target is OdakBaslangic. After a tap, Odak contact retargets to
        // the Odak-tagged object and stops walking.
        Run("send Mahluk OnTriggerStay Odak");
        Assert.Equal("OdakBaslangic", m.target.name);
        Tap();
        Run("send Mahluk OnTriggerStay Odak");
        Assert.Equal("Odak", m.target.tag);
        Assert.False(m.Yuruyebilir);

        Place(Prefabs.Teror1_YereYatan, 3, "Yatan");
        // Once the first swing has ended, OdakYerde contact sets YerdeDusman, so the next tap sets
        // Atak_2_Yerde. Leaving the zone clears the flag.
        Run("send Mahluk Atak1BelKesti", "wait 0.62", "send Mahluk OnTriggerStay OdakYerde");
        Assert.True(m.YerdeDusman);
        Tap();
        Assert.True(Get<Animator>("Mahluk").GetBool("Atak_2_Yerde"));
        Run("send Mahluk OnTriggerExit OdakYerde");
        Assert.False(m.YerdeDusman);

        // Inside KameraDegis the camera banks reach 120 and 60 within 1.5 s, and after leaving
        // they return to 60 and 25. Values are rounded before comparing.
        Run("send Mahluk OnTriggerStay KameraDegis", "wait 1.5");
        Assert.Equal((120, 60), ((int)System.Math.Round(cam.camFarBank), (int)System.Math.Round(cam.camCloseBank)));
        Run("send Mahluk OnTriggerExit KameraDegis", "wait 1.5");
        Assert.Equal((60, 25), ((int)System.Math.Round(cam.camFarBank), (int)System.Math.Round(cam.camCloseBank)));
    }

    [Fact]
    public void NoAttackAfterGameOver()
    {
        Story();
        // With OyunBitti already set, the long press, the tap and AtakX must leave no Atak
        // parameter on the animator at all.
        GM.OyunBitti = true;
        Run("send AtakO OnPress true", "wait 0.3", "send AtakO OnPress false", "wait 0.02");
        Tap();
        Run("send AtakX OnClick", "wait 0.02");
        Assert.Empty(Get<Animator>("Mahluk").parameters.Keys.Where(k => k.StartsWith("Atak")));
    }

    [Fact]
    public void HitsBlastAndFireHurtUntilThePlayerDies()
    {
        // Wave 3 and MagazaPoint 7 are saved so the death at the end can be shown to keep them.
        Story(("Wave", 3), ("MagazaPoint", 7));
        var m = Mahluk;
        Place(Prefabs.TerorKursun, 0, "Mermi");
        // A bullet hit adds 4 to 9 damage, removes the bullet and sets Hasar.
        Run("wait 0.02", "send Mermi OnTriggerStay Body", "wait 0.02");
        Assert.InRange((float)m.DAMAGE, 4f, 9f);
        Assert.Null(GameObject.Find("Mermi"));
        Assert.True(Get<Animator>("Mahluk").GetBool("Hasar"));
        float before = m.DAMAGE;
        // The blast adds exactly 15 and is destroyed after the hit.
        var patlama = Place((GameObject)Resources.Load("Prefabler/_PatlamaCanli"), 0, "Patlama");
        Run("wait 0.02", "send Patlama OnTriggerStay Mahluk", "wait 0.02");
        Assert.Equal(before + 15, (float)m.DAMAGE);
        Assert.True(patlama == null);

        // Starting from 84, one second in fire gives about 88, roughly 4 per second. At that level
        // DusukHP shows and the Body audio is enabled. Damage stays near 88 after leaving, so the
        // burning stops on exit.
        m.DAMAGE = 84;
        Place(Prefabs.Ates, 0, "Ates");
        Run("send Mahluk OnTriggerStay Ates", "wait 1");
        Assert.InRange((float)m.DAMAGE, 87.9f, 88.1f);
        Assert.True(Find("DusukHP").activeSelf);
        Assert.True(Get<AudioSource>("Body").enabled);
        Run("send Mahluk OnTriggerExit Ates", "wait 0.5");
        Assert.InRange((float)m.DAMAGE, 87.9f, 88.1f);

        // 88 + 15 = 103, which must end the game: Geberdi is set, the death menu shows and the
        // pause button is gone. With no saved 3Hak the death count becomes 1, while Wave and
        // MagazaPoint stay at 3 and 7.
        Place((GameObject)Resources.Load("Prefabler/_PatlamaCanli"), 0, "Patlama");
        Run("wait 0.02", "send Patlama OnTriggerStay Mahluk", "wait 0.04");
        Assert.True(GM.OyunBitti);
        Assert.True(Get<Animator>("Mahluk").GetBool("Geberdi"));
        Assert.Equal(1f, Get<TweenAlpha>("OlumMenusu").value);
        Assert.Null(GameObject.Find("PauseButon"));
        Assert.Equal(3, ObscuredPrefs.GetInt("Wave"));
        Assert.Equal(1, ObscuredPrefs.GetInt("3Hak"));
        Assert.Equal(7, ObscuredPrefs.GetInt("MagazaPoint"));
    }

    [Fact]
    public void DeathCountsOnceAndTheThirdDropsAWaveAboveLevelOne()
    {
        // With 3Hak already 2, damage 101 is the third death. Level and Wave drop from 3 to 2 and
        // the count resets to 0. Raising the damage again must not count another death.
        Story(("Wave", 3), ("3Hak", 2));
        Mahluk.DAMAGE = 101;
        Run("wait 0.04");
        Assert.Equal(2, (int)GM.Level);
        Assert.Equal(2, ObscuredPrefs.GetInt("Wave"));
        Assert.Equal(0, ObscuredPrefs.GetInt("3Hak"));
        Mahluk.DAMAGE = 150;
        Run("wait 0.04");
        Assert.Equal(0, ObscuredPrefs.GetInt("3Hak"));

        // At Wave 1 the third death keeps the wave at 1, and the count goes to 3 instead of
        // resetting.
        Story(("Wave", 1), ("3Hak", 2));
        Mahluk.DAMAGE = 101;
        Run("wait 0.04");
        Assert.Equal(1, ObscuredPrefs.GetInt("Wave"));
        Assert.Equal(3, ObscuredPrefs.GetInt("3Hak"));
    }

    [Fact]
    public void TengriModDoesNotDie()
    {
        Story();
        // With TengriMod on, damage 150 neither ends the game nor counts a death.
        Mahluk.TengriMod = true;
        Mahluk.DAMAGE = 150;
        Run("wait 0.1");
        Assert.False(GM.OyunBitti);
        Assert.Equal(0, ObscuredPrefs.GetInt("3Hak"));
    }

    [Fact]
    public void PacksHealFiftyFirstAndThePickupHealsOrAddsAPack()
    {
        // Counts of 2 and 1 show on the labels. The first click spends the 50 pack (60 to 10) and
        // blanks its label at zero. The next click spends a 25 pack (60 to 35).
        Story(("HP25", 2), ("HP50", 1));
        var m = Mahluk;
        Assert.Equal(("2", "1"), (Get<UILabel>("HP25Sayi").text, Get<UILabel>("HP50Sayi").text));
        m.DAMAGE = 60;
        Run("send HPButon OnClick", "wait 0.02");
        Assert.Equal(10f, (float)m.DAMAGE);
        Assert.Equal(0, ObscuredPrefs.GetInt("HP50"));
        Assert.Equal("", Get<UILabel>("HP50Sayi").text);
        m.DAMAGE = 60;
        Run("send HPButon OnClick", "wait 0.02");
        Assert.Equal(35f, (float)m.DAMAGE);
        Assert.Equal(1, ObscuredPrefs.GetInt("HP25"));
        Assert.Equal("1", Get<UILabel>("HP25Sayi").text);

        // A box picked up while damaged heals 25 (35 to 10) and is destroyed. A second box at
        // damage 10 leaves damage unchanged and adds a 25 pack instead, so the label shows 2.
        var kutu = Place(Prefabs.HPKutu, 0, "Kutu");
        Run("wait 0.02", "send Kutu OnTriggerStay Mahluk", "wait 0.02");
        Assert.Equal(10f, (float)m.DAMAGE);
        Assert.True(kutu == null);
        Place(Prefabs.HPKutu, 0, "Kutu");
        Run("wait 0.02", "send Kutu OnTriggerStay Mahluk", "wait 0.02");
        Assert.Equal(10f, (float)m.DAMAGE);
        Assert.Equal("2", Get<UILabel>("HP25Sayi").text);
    }

    [Fact]
    public void SeriesModeUsesItsOwnPacks()
    {
        // In series mode the saved HP25 of 3 is not shown. The pickup adds to HP25Seri, the button
        // spends from it, and GM.HP25 stays at 3.
        Story(("OyunModu", 1), ("HP25", 3));
        Assert.Equal("", Get<UILabel>("HP25Sayi").text);
        Place(Prefabs.HPKutu, 0, "Kutu");
        Run("wait 0.02", "send Kutu OnTriggerStay Mahluk", "wait 0.02");
        Assert.Equal("1", Get<UILabel>("HP25Sayi").text);
        Mahluk.DAMAGE = 60;
        Run("send HPButon OnClick", "wait 0.02");
        Assert.Equal(35f, (float)Mahluk.DAMAGE);
        Assert.Equal(0, (int)GM.HP25Seri);
        Assert.Equal(3, (int)GM.HP25);
        Assert.Equal("", Get<UILabel>("HP25Sayi").text);
    }

    [Fact]
    public void PackButtonDoesNothingAtTwentyDamageOrLess()
    {
        Story(("HP50", 1));
        // At damage 20 the click neither heals nor spends the pack.
        Mahluk.DAMAGE = 20;
        Run("send HPButon OnClick", "wait 0.02");
        Assert.Equal(20f, (float)Mahluk.DAMAGE);
        Assert.Equal(1, (int)GM.HP50);
    }

    [Fact]
    public void KillsFillTheMeterAndTheF16BombsEveryEnemyThenDrains()
    {
        // Urun105 is saved so the strike is allowed. A meter at 0.995 plus one kill fills it to 1
        // and shows the button.
        Story(("Urun105", 1));
        var gm = GM;
        gm.UltiPuani = 0.995f;
        Place(Prefabs.Teror1, 3, "Hedef");
        Run("wait 0.02", "send Mahluk Atak1BelKes", "send Mahluk OnTriggerStay Hedef", "wait 0.04");
        Assert.Equal(1f, gm.UltiUI.fillAmount);
        Assert.Equal(1f, gm.UltiBtnAlpha.value);

        Place(Prefabs.Teror_Molotof, 9, "Molotofcu");
        Place((GameObject)Resources.Load("Prefabler/BOSSLAR/BOSS_1"), 12, "Boss");
        // The strike plays one F16 sound and drops Bomba_1 objects numbering the active terrorists
        // plus one.
        Run("wait 0.1", "send GM UltiF16", "wait 0.1");
        Assert.True(gm.UltiAktif16);
        Assert.Equal(0f, gm.UltiBtnAlpha.value);
        Assert.Equal(1, Count("_F16Sesi(Clone)"));
        int enemies = Engine.Objects.Count(g => g.activeInHierarchy && (g.GetComponent<Terorist_1_Kontrol>() != null || g.GetComponent<Terorist_2_Kontrol>() != null)) + 1;
        Assert.Equal(enemies, Count("Bomba_1(Clone)"));
        // The meter drains to between 0.8 and 0.85 about a second later. After 5.5 s more the
        // strike has ended and the meter is near 0.
        Run("wait 1");
        Assert.InRange(gm.UltiPuani, 0.8f, 0.85f);
        Run("wait 5.5");
        Assert.False(gm.UltiAktif16);
        Assert.InRange(gm.UltiPuani, 0f, 0.01f);
    }

    [Fact]
    public void BossFightDrainsFasterAndTheBombFollowsTheBoughtLevel()
    {
        // With all three missile upgrades bought, the strike drops Bomba_3 and no Bomba_1. With
        // BossFight on, the strike has ended within 0.3 s.
        Story(("Urun105", 1), ("Urun106", 1), ("Urun107", 1));
        GM.UltiPuani = 1;
        GM.BossFight = true;
        Run("wait 0.02", "send GM UltiF16", "wait 0.1");
        Assert.True(Count("Bomba_3(Clone)") > 0);
        Assert.Equal(0, Count("Bomba_1(Clone)"));
        Run("wait 0.2");
        Assert.False(GM.UltiAktif16);
    }

    [Fact]
    public void F16WarnsInTurkishAndEnglishForFourSeconds()
    {
        Story();
        var label = Get<UILabel>("UyariLabel");
        // With an empty meter the label gives the not-enough-kills text in the current language;
        // it shows for about 4 s and is then cleared. With a full meter but no Urun105 it gives
        // the upgrade text and the strike does not start. Each call reads the language at that
        // moment.
        Run("send GM UltiF16");
        Assert.Equal("You need kill more enemies for green F16 call.", label.text);
        Assert.Equal(1f, Get<TweenAlpha>("UyariLabel").value);
        Run("wait 4.3");
        Assert.Equal("", label.text);
        Assert.Equal(0f, Get<TweenAlpha>("UyariLabel").value);

        Localization.language = "Türkçe";
        Run("send GM UltiF16");
        Assert.Equal("Yeşil'in F16 çağrısı için daha fazla düşman katletmelisin.", label.text);
        GM.UltiPuani = 1;
        Run("wait 4.3", "send GM UltiF16");
        Assert.Equal("Yeşil'in F16 çağrısı için Dükkandan yükseltme aktif etmen gerekiyor.", label.text);
        Assert.False(GM.UltiAktif16);
        Localization.language = "English";
        Run("wait 4.3", "send GM UltiF16");
        Assert.Equal("You need upgrade F16 Green call from Store for use this skill.", label.text);
    }
}
