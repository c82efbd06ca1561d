/*
 * Checks the player's guns through their magazines, spare magazines saved in ObscuredPrefs, the
 * ammo label, ejected casings and magazines, and hits from bullets and bombs on terrorists. Arm
 * starts the story with saved keys and sets TengriMod. Shoot taps and then waits 0.52 s per shot.
 * The label reads as spare magazines, then total rounds loaded in both guns: "1/14" is one spare
 * and 7 + 7 rounds. Hits are forced by sending OnTriggerEnter with the name of the hitting object.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Pistols, shotguns, the G3, and player bullets and bombs on terrorists.</summary>
public class WeaponTests : PlayHarness
{
    /// <summary>Equipped, with TengriMod on so that the wave's knives cannot end a long round of shots.</summary>
    void Arm(params (string key, int value)[] saved)
    {
        Story(saved);
        Mahluk.TengriMod = true;
    }

    /// <summary>A short press, then the time until the next shot is accepted.</summary>
    static void Shoot(int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Tap();
            Run("wait 0.52");
        }
    }

    static string Label { get { return Get<UILabel>("KursunGostergesi").text; } }

    [Fact]
    public void PistolsAlternateAndAnEmptyOneReloadsFromASpare()
    {
        Arm(("SilahTuru", 3), ("TabancaSarjor", 1));
        var sag = Get<SilahKontrol>("Tabanca_1");
        var sol = Get<SilahKontrol>("Tabanca_2");
        Assert.True(Mahluk.Silahli);
        Assert.Equal("1/14", Label);
        Shoot();
        Assert.Equal((6, 7), (sag.MevcutSarjorMermisi, sol.MevcutSarjorMermisi));
        var kursun = Engine.Objects.Single(g => g.name == "Kursun_Tekli(Clone)");
        // The bullet leaves along the right gun's muzzle direction at speed 31.
        Assert.True(kursun.GetComponent<Rigidbody>().velocity == sag.NamluPoz.forward * 31);
        Assert.Equal(1, Count("_Kovan(Clone)"));
        Shoot();
        // The second shot comes from the left gun, so the pistols alternate and the label drops to
        // 12 rounds.
        Assert.Equal((6, 6), (sag.MevcutSarjorMermisi, sol.MevcutSarjorMermisi));
        Assert.Equal("1/12", Label);

        // After 13 shots in all, the right gun has fired 7 (shots 1, 3 … 13) and is empty, and the
        // left gun has fired 6 and holds 1.
        Shoot(11);
        Assert.Equal((0, 1), (sag.MevcutSarjorMermisi, sol.MevcutSarjorMermisi));
        Assert.Equal(1, Count("_SarjorSilah(Clone)"));
        Run("wait 1");
        // Within 1 s the right gun reloads from the only spare. Both the GM count and the saved
        // key drop to 0, and the label shows 7 + 1 = 8.
        Assert.Equal(7, sag.MevcutSarjorMermisi);
        Assert.Equal(0, (int)GM.TabancaSarjorSayisi);
        Assert.Equal(0, ObscuredPrefs.GetInt("TabancaSarjor"));
        Assert.Equal("0/8", Label);

        // One-round magazines: the right gun, emptied again soon after its reload, is ejected once and reloads after the reload time.
        Arm(("SilahTuru", 3), ("TabancaSarjor", 3));
        sag = Get<SilahKontrol>("Tabanca_1");
        sol = Get<SilahKontrol>("Tabanca_2");
        // The chained assignment sets both magazine size and loaded rounds to 1 for both guns.
        sag.SarjorBuyuklugu = sol.SarjorBuyuklugu = sag.MevcutSarjorMermisi = sol.MevcutSarjorMermisi = 1;
        Shoot();
        Run("wait 0.9");
        Shoot();
        // This tap has no following 0.52 s wait, so the checks run 0.6 s after the third press.
        Tap();
        Run("wait 0.6");
        Assert.Equal(2, Count("_SarjorSilah(Clone)"));
        Assert.Equal(0, sag.MevcutSarjorMermisi);
        Run("wait 0.8");
        Assert.Equal((1, 0), (sag.MevcutSarjorMermisi, (int)GM.TabancaSarjorSayisi));
    }

    [Fact]
    public void ShotgunsReloadOnlyOnceBothAreEmpty()
    {
        Arm(("PompaliSarjor", 1));
        Run("send DukkanGM CiftliTufek", "wait 0.04");
        var sag = Get<TufekKontrol>("Tufek_1");
        var sol = Get<TufekKontrol>("Tufek_2");
        Assert.Equal(4, ObscuredPrefs.GetInt("SilahTuru"));
        Assert.Equal("1/4", Label);
        // Shotguns alternate with 2 rounds each, so three shots leave the right gun empty and the
        // left gun with 1. No casings come out yet.
        Shoot(3);
        Assert.Equal((0, 1), (sag.MevcutSarjorMermisi, sol.MevcutSarjorMermisi));
        Assert.Equal(3, Count("Kursun_Sawed(Clone)"));
        Assert.Equal(0, Count("_SawedOffKovan(Clone)"));
        // The fourth shot empties both guns. Only then do two casings come out and one spare
        // refills them to 2 rounds in total.
        Shoot();
        Assert.Equal(2, Count("_SawedOffKovan(Clone)"));
        Assert.Equal(2, sag.MevcutSarjorMermisi + sol.MevcutSarjorMermisi);
        Assert.Equal(0, ObscuredPrefs.GetInt("PompaliSarjor"));
        Assert.Equal("0/2", Label);
    }

    [Fact]
    public void G3EmptiesItsMagazineAndReloadsFromASpare()
    {
        Arm(("SilahTuru", 5), ("G3Sarjor", 1));
        var g3 = Get<G3Kontrol>("G3Silah");
        Assert.Equal("1/20", Label);
        // Twenty shots fire 20 bullets, and only one casing object appears.
        Shoot(20);
        Assert.Equal(20, Count("Kursun_G3(Clone)"));
        Assert.Equal(1, Count("_SawedOffKovan(Clone)"));
        Run("wait 0.1");
        Assert.Equal(20, g3.MevcutSarjorMermisi);
        Assert.Equal(0, ObscuredPrefs.GetInt("G3Sarjor"));
        Assert.Equal("0/20", Label);
    }

    [Fact]
    public void WithoutASpareTheWarningStaysAndAShotOnlyClicks()
    {
        Arm(("SilahTuru", 3));
        var sag = Get<SilahKontrol>("Tabanca_1");
        // With no spare and 1 round in the right gun, the shots go right, left, then right on an
        // empty gun. That gives two bullets and one click.
        sag.MevcutSarjorMermisi = 1;
        Shoot(3);
        Assert.Equal(1, Count("_TabancaBos(Clone)"));
        Assert.Equal(2, Count("Kursun_Tekli(Clone)"));
        Assert.True(sag.SilahSarjorBos.activeSelf);
        Assert.Equal(1f, sag.SilahSarjorIkaz.value);

        Arm(("SilahTuru", 4));
        var tufek = Get<TufekKontrol>("Tufek_1");
        tufek.MevcutSarjorMermisi = 1;
        Get<TufekKontrol>("Tufek_2").MevcutSarjorMermisi = 0;
        // The second press finds the left shotgun empty, so it clicks.
        Shoot(2);
        Assert.Equal(1, Count("_TabancaBos(Clone)"));
        Assert.True(tufek.SilahSarjorBos.activeSelf);
        Assert.Equal(0, tufek.MevcutSarjorMermisi);

        Arm(("SilahTuru", 5));
        var g3 = Get<G3Kontrol>("G3Silah");
        g3.MevcutSarjorMermisi = 1;
        Shoot(2);
        // After a further 1 s with no spare, the G3 stays at 0 and its warning is still shown.
        Run("wait 1");
        Assert.Equal(1, Count("Kursun_G3(Clone)"));
        Assert.True(g3.SilahSarjorBos.activeSelf);
        Assert.Equal(1f, g3.SilahSarjorIkaz.value);
        Assert.Equal(0, g3.MevcutSarjorMermisi);
    }

    [Fact]
    public void TwoPistolBulletsKillATerrorist()
    {
        Arm(("SilahTuru", 3));
        // Places a knife terrorist named Hedef so the hit can be sent to it by name.
        var hedef = Place(Prefabs.Teror1, 8, "Hedef");
        Shoot();
        // The first pistol hit removes the bullet and leaves one blood effect, and the target
        // survives.
        Run("send Hedef OnTriggerEnter Kursun_Tekli(Clone)", "wait 0.02");
        Assert.NotNull(GameObject.Find("Hedef"));
        Assert.Equal(0, Count("Kursun_Tekli(Clone)"));
        Assert.Equal(1, Count("KanFiskir_Teror(Clone)"));
        Shoot();
        Run("send Hedef OnTriggerEnter Kursun_Tekli(Clone)", "wait 0.02");
        // Unity's overloaded equality reports a destroyed object as null.
        Assert.True(hedef == null);
        Assert.Equal(1, Count("T_1_KafaKopuk(Clone)"));
        Assert.Equal(1, (int)GM.OlenKurt);
    }

    [Fact]
    public void EachBulletKindAndTheBombOnBothTerroristKinds()
    {
        Story();
        // Each case gives a terrorist prefab, a hitting prefab and the effect that the kill must
        // spawn.
        var cases = new[]
        {
            (Prefabs.Teror1, Prefabs.KursunG3, "T_1_KafaKopuk"), (Prefabs.Teror1, Prefabs.KursunSawed, "_SawedOffPatlama"),
            (Prefabs.Teror1, Prefabs.Bombalar[0], "_PatlamaFX"), (Prefabs.Teror_Molotof, Prefabs.KursunG3, "T_2_KafaKopuk"),
            (Prefabs.Teror_Molotof, Prefabs.KursunSawed, "_UltiBombaPatlat"), (Prefabs.Teror_Molotof, Prefabs.Bombalar[0], "_PatlamaFX"),
        };
        int kills = 0;
        foreach (var (teror, mermi, iz) in cases)
        {
            var hedef = Place(teror, 8, "Hedef");
            var vuran = Place(mermi, 8, "Vuran");
            // Counts the effect before the hit because earlier cases can leave the same effect,
            // such as _PatlamaFX.
            int before = Count(iz + "(Clone)");
            Run("wait 0.02", "send Hedef OnTriggerEnter Vuran", "wait 0.04");
            Assert.True(hedef == null, teror.name + " " + mermi.name);
            Assert.True(vuran == null);
            Assert.Equal(before + 1, Count(iz + "(Clone)"));
            // OlenKurt rises by one per case, reaching 6.
            Assert.Equal(++kills, (int)GM.OlenKurt);
        }

        // The molotov terrorist also survives one pistol bullet and dies on the second.
        var molotofcu = Place(Prefabs.Teror_Molotof, 8, "Hedef");
        Place(Prefabs.KursunTekli, 8, "Vuran");
        Run("wait 0.02", "send Hedef OnTriggerEnter Vuran", "wait 0.04");
        Assert.NotNull(GameObject.Find("Hedef"));
        Place(Prefabs.KursunTekli, 8, "Vuran");
        Run("wait 0.02", "send Hedef OnTriggerEnter Vuran", "wait 0.04");
        Assert.True(molotofcu == null);
    }
}
