/*
 * These are boss fights in the Oyun scene, mostly set up by League. League wipes the prefs file,
 * then sets boss-league mode, the boss number and the weapon kind before loading the scene. The
 * tests find a boss by its tag or clone name and damage it with sent messages, instantiated
 * projectiles or by writing DAMAGEBOSS directly. They then check the boss bar, the OyunMenejeri
 * counters and the saved ObscuredPrefs keys. Kontrol gets the Boss_n_Kontrol component by
 * reflection and returns it as dynamic, so fields that every controller has can be read without a
 * shared type.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Bosses 1–8.</summary>
public class BossTests : Harness
{
    /// <summary>A boss-league fight with boss n, as the menu starts it.</summary>
    GameObject League(int n, string language = "English", int katana = 0)
    {
        // Deleting the prefs file first keeps unlocks and shop points earned by an earlier boss in
        // a loop out of the next fight. Without it, the exact MagazaPoint checks would add up
        // across bosses.
        System.IO.File.Delete(PrefsFile);
        Start("Intro");
        Localization.language = language;
        ObscuredPrefs.SetInt("BossLigiFight", n);
        ObscuredPrefs.SetInt("OyunModu", 2);
        ObscuredPrefs.SetInt("SilahTuru", katana);
        Engine.LoadScene("Oyun");
        Run("wait 0.06");
        // SingleOrDefault gives null when no object has the tag, which is how League(0) shows that
        // nothing spawns. It throws if two objects share the tag.
        return Engine.Objects.SingleOrDefault(g => g.tag == "BOSS_" + n);
    }

    static dynamic Kontrol(GameObject boss, int n)
    {
        // The type name is built from n and looked up in the assembly that holds OyunMenejeri.
        return boss.GetComponent(typeof(OyunMenejeri).Assembly.GetType("Boss_" + n + "_Kontrol"));
    }

    [Fact]
    public void StoryBossTwoHoldsTheBarAndOpensSeriesModeWhenKilled()
    {
        Start("Intro");
        Localization.language = "English";
        ObscuredPrefs.SetInt("Wave", 10);
        Engine.LoadScene("Oyun");
        Run("wait 0.1");
        var gm = Get<OyunMenejeri>("GM");
        var boss = Find("BOSS_2_FAKO(Clone)");
        // In story mode, saved wave 10 brings in boss 2 without any boss-league setting.
        Assert.True(gm.BossFight);
        Assert.Equal("Leader Fako", Get<UILabel>("LiderYazi").text);
        Assert.Equal(1f, Get<TweenAlpha>("BossBar").value);

        Run("send Mahluk Atak2Kes");
        // At most 200 hit-and-frame pairs are sent, and the loop stops as soon as the boss
        // compares equal to null.
        for (int i = 0; i < 200 && boss != null; i++) Run("send BOSS_2_FAKO(Clone) OnTriggerEnter Kilic", "wait 0.02");
        Assert.True(boss == null);
        Assert.Equal(0f, Get<TweenAlpha>("BossBar").value);
        Assert.False(gm.BossFight);
        // The kill moves level 10 to 11. It pays score 200 (100 × 2) and 100 shop points, the same
        // numbers the per-boss table below gives for boss 2.
        Assert.Equal(11, (int)gm.Level);
        Assert.Equal(200, (int)gm.Puan);
        Assert.Equal(100, ObscuredPrefs.GetInt("MagazaPoint"));
        Assert.Equal(1, ObscuredPrefs.GetInt("BOSS2"));
        Assert.Equal(1, ObscuredPrefs.GetInt("SeriMod"));
        Assert.Equal(1f, Get<TweenAlpha>("SeriModAcildi").value);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeagueSpawnsTheChosenBossAtItsSpotNamedInTheLanguage()
    {
        Assert.Null(League(0));
        for (int n = 1; n <= 8; n++)
        {
            // Odd n use Turkish and even n use English, so each controller's TR or EN name is
            // checked against the label.
            var boss = League(n, n % 2 == 0 ? "English" : "Türkçe");
            Assert.Equal(new Vector3(0, 0, 15), boss.transform.position);
            Assert.Equal(n % 2 == 0 ? Kontrol(boss, n).LiderAdiEN : Kontrol(boss, n).LiderAdiTR, Get<UILabel>("LiderYazi").text);
            Assert.Equal(1f, Get<UISlider>("BossBar").value);
        }
    }

    [Theory]
    [InlineData(0, 5, 6, 7)]
    [InlineData(1, 6, 7, 8)]
    [InlineData(2, 7, 8, 9)]
    public void KatanaHurtsByItsKindAndTheSwing(int katana, int swing1, int swing2, int swing3)
    {
        var boss = League(3, katana: katana);
        var kontrol = boss.GetComponent<Boss_3_Kontrol>();
        float hp = kontrol.DAMAGEBOSS;
        // A blade hit with no swing message before it takes no health.
        Run("send BOSS_3_Tivorlu(Clone) OnTriggerEnter Kilic");
        Assert.Equal(hp, kontrol.DAMAGEBOSS);
        foreach (var (swing, loss) in new[] { ("Atak1BelKes", swing1), ("Atak2Kes", swing2), ("Atak3Kes", swing3) })
        {
            Run("send Mahluk " + swing, "send BOSS_3_Tivorlu(Clone) OnTriggerEnter Kilic");
            // The loss is 5 plus the katana kind on the first swing and one more on each later
            // swing. For example, kind 2 loses 7, 8, then 9.
            Assert.Equal(hp -= loss, kontrol.DAMAGEBOSS);
        }
        Run("wait 0.02");
        // After a frame the bar shows the remaining health over 300. Kind 0, for example, shows
        // (hp − 18) / 300 to four places.
        Assert.Equal(hp / 300f, Get<UISlider>("BossBar").value, 4);
    }

    [Fact]
    public void BulletsHurtByKindAndBombsByUpgrade()
    {
        var boss = League(3);
        var kontrol = boss.GetComponent<Boss_3_Kontrol>();
        float hp = kontrol.DAMAGEBOSS;
        foreach (var (bullet, loss) in new[] { (Prefabs.KursunTekli, 10), (Prefabs.KursunSawed, 15), (Prefabs.KursunG3, 20) })
        {
            var b = (GameObject)Object.Instantiate(bullet);
            boss.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
            Assert.Equal(hp -= loss, kontrol.DAMAGEBOSS);
        }
        // The first bomb, with no upgrade, takes nothing. The upgrade keys stay set as the loop
        // goes on, so each step checks the newest upgrade with the older ones still set: 15, then
        // 20, then 35.
        foreach (var (upgrade, loss) in new[] { ("", 0), ("Urun105", 15), ("Urun106", 20), ("Urun107", 35) })
        {
            if (upgrade != "") ObscuredPrefs.SetInt(upgrade, 1);
            var bomba = (GameObject)Object.Instantiate(Prefabs.Bombalar[0]);
            boss.SendMessage("OnTriggerEnter", bomba.GetComponent<Collider>());
            Assert.Equal(hp -= loss, kontrol.DAMAGEBOSS);
            Run("wait 0.32");
            // Each bomb object is gone within 0.32 s of its hit.
            Assert.True(bomba == null);
        }
    }

    [Fact]
    public void BossThreeDrainsThePlayerOnlyWhileAlive()
    {
        var boss = League(3);
        var mahluk = Get<MahlukAnaKontrol>("Mahluk");
        Run("wait 1");
        // Within 1 s, boss 3 takes 0.5 to 1.6 from the player with no attack sent by the test.
        Assert.InRange((float)mahluk.DAMAGE, 0.5f, 1.6f);
        // Zero health removes the boss within two frames. After that the player's DAMAGE stays
        // fixed and no HPDusurucu object is left.
        boss.GetComponent<Boss_3_Kontrol>().DAMAGEBOSS = 0;
        Run("wait 0.04");
        Assert.True(boss == null);
        float drained = mahluk.DAMAGE;
        Run("wait 1");
        Assert.Equal(drained, (float)mahluk.DAMAGE);
        Assert.Null(GameObject.Find("HPDusurucu"));
    }

    [Fact]
    public void BossSevenRisesTwiceDroppingAGunBeforeItDies()
    {
        var boss = League(7);
        var kontrol = boss.GetComponent<Boss_7_Kontrol>();
        // Each zeroing raises boss 7 again with the next health value. The first rise drops
        // AK47Agiz and the later ones also drop AK472; a null parent means the gun was dropped.
        foreach (var (hp, agiz, ak472) in new[] { (800f, true, false), (600f, true, true), (400f, true, true) })
        {
            kontrol.DAMAGEBOSS = 0;
            Run("wait 0.02");
            Assert.Equal(hp, kontrol.DAMAGEBOSS);
            Assert.Equal(agiz, kontrol.AK47Agiz.transform.parent == null);
            Assert.Equal(ak472, kontrol.AK472.transform.parent == null);
        }
        Run("wait 0.02");
        // A bar of 0.4 at 400 health means the full bar stands for 1000.
        Assert.Equal(0.4f, Get<UISlider>("BossBar").value, 4);
        kontrol.DAMAGEBOSS = 0;
        Run("wait 0.02");
        Assert.True(boss == null);
        Assert.Equal(1, ObscuredPrefs.GetInt("BOSS7"));
    }

    [Fact]
    public void EachBossAttacksItsOwnWay()
    {
        // There is one entry per boss: the clone its attack spawns, or null when the attack is
        // seen as damage to the player. Boss 3 is skipped because its drain is checked above.
        string[] shots = { "TerorKursun(Clone)", "TerorKursun(Clone)", null, null, "MolotofBerko(Clone)", null, "TerorKursun(Clone)", null };
        for (int n = 1; n <= 8; n++)
        {
            if (n == 3) continue;
            League(n);
            var mahluk = Get<MahlukAnaKontrol>("Mahluk");
            bool shot = false;
            // 400 frames give each boss up to 8 s to attack.
            for (int i = 0; i < 400 && !shot; i++)
            {
                Run("wait 0.02");
                shot = shots[n - 1] != null ? GameObject.Find(shots[n - 1]) != null : mahluk.DAMAGE > 0;
            }
            Assert.True(shot, "boss " + n);
        }
    }

    [Fact]
    public void EachBossDeathPaysSavesItAndRaisesTheLevel()
    {
        // Shop points earned by killing bosses 1 to 8.
        int[] shop = { 50, 100, 150, 200, 250, 300, 400, 500 };
        for (int n = 1; n <= 8; n++)
        {
            var boss = League(n);
            var gm = Get<OyunMenejeri>("GM");
            var kontrol = Kontrol(boss, n);
            // Four zeroings cover boss 7's three rises plus the kill. Other bosses are gone after
            // the first, and the loop stops there.
            for (int phase = 0; phase < 4 && boss != null; phase++)
            {
                kontrol.DAMAGEBOSS = 0f;
                Run("wait 0.02");
            }
            Assert.True(boss == null);
            // Each league fight starts at level 1, so every kill leaves level 2. Score is 100
            // times the boss number and Wave stays 0.
            Assert.Equal(2, (int)gm.Level);
            Assert.Equal(100 * n, (int)gm.Puan);
            Assert.Equal(shop[n - 1], ObscuredPrefs.GetInt("MagazaPoint"));
            Assert.Equal(1, ObscuredPrefs.GetInt("BOSS" + n));
            Assert.Equal(0, ObscuredPrefs.GetInt("Wave"));
            // Only boss 2 opens series mode.
            Assert.Equal(n == 2 ? 1 : 0, ObscuredPrefs.GetInt("SeriMod"));
            Assert.Equal(0f, Get<TweenAlpha>("BossBar").value);
        }
    }
}
