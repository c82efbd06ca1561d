/*
 * Checks the shop's prices, purchases and equipment, series mode's spawning, score sending and
 * internet check, and the rewarded ad. The local Story saves shop points and story mode before
 * Oyun loads, then sets the language. Buy selects a slot and presses buy, with 0.1 s waits so the
 * selection settles before the purchase. Series loads Oyun in series mode; when online it points
 * the process-wide default web proxy at the test server. The returned Restore puts the earlier
 * proxy back, so series tests wrap it in using to keep the change from reaching later tests, which
 * run one at a time.
 */
using System;
using System.Linq;
using System.Net;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The shop, series mode, the rewarded ad.</summary>
public class ShopSeriesTests : Harness
{
    /// <summary>Story mode in Oyun with the shop points saved before the game starts (tutorial done).</summary>
    void Story(int points, string language = "English")
    {
        // The arguments are tuples, so the int overload here does not apply and the harness's
        // Story is called; there is no recursion.
        Story(("MagazaPoint", points), ("OyunModu", 0));
        Localization.language = language;
    }

    static void Buy(int id) { Run("send Urun" + id + " OnClick", "wait 0.1", "send DukkanGM SatinAl", "wait 0.1"); }

    static OyunMenejeri GM { get { return Get<OyunMenejeri>("GM"); } }

    /// <summary>Series mode in Oyun; online points the process's web proxy at the game server for the internet check.</summary>
    IDisposable Series(bool online = true)
    {
        Start();
        ObscuredPrefs.SetInt("OyunModu", 1);
        // The current proxy is captured before it is replaced so it can be put back afterwards.
        IWebProxy old = WebRequest.DefaultWebProxy;
        // Offline leaves the default proxy as it was, and the no-internet test expects the check
        // to fail that way.
        if (online) WebRequest.DefaultWebProxy = new WebProxy(Game.Server.Url);
        Engine.LoadScene("Oyun");
        return new Restore(() => WebRequest.DefaultWebProxy = old);
    }

    /// <summary>
    /// Runs the given action on each Dispose; here it restores the proxy.
    /// </summary>
    sealed class Restore : IDisposable
    {
        readonly Action undo;
        public Restore(Action undo) { this.undo = undo; }
        public void Dispose() { undo(); }
    }

    [Fact]
    public void ShopSellsOutfitsPacksMissilesWeaponsAndAmmo()
    {
        Story(1000);
        // Outfit 2 costs 100. Buying it puts it on (Giyilen 2, Kiyafet2 texture), and the button
        // then reads WEAR.
        Run("send GM DukkanCamAC", "send Urun2 OnClick", "wait 0.1");
        Assert.Equal("x 100", Get<UILabel>("FiyatGosterge").text);
        Assert.Equal("BUY", Get<UILabel>("SatinAlLabel").text);
        Run("send DukkanGM SatinAl", "wait 0.1");
        Assert.Equal(900, (int)GM.OlenKurtMagazaPoint);
        Assert.Equal(2, ObscuredPrefs.GetInt("Giyilen"));
        Assert.Equal("Kiyafet2", Get<Renderer>("MahlukVucut").material.mainTexture.name);
        Assert.Equal("WEAR", Get<UILabel>("SatinAlLabel").text);

        // Urun100 adds one HP25 pack. Unlock105 stays visible until 105 is bought.
        Buy(100);
        Assert.Equal(1, ObscuredPrefs.GetInt("HP25"));
        Assert.NotNull(GameObject.Find("Unlock105"));
        Buy(105);
        Assert.Null(GameObject.Find("Unlock105"));
        Assert.Equal(1, ObscuredPrefs.GetInt("Urun105"));

        // 120 sets weapon kind 3 and shows both pistols, and CephaneAl adds one magazine. Points:
        // 1000 − 100 − 20 − 100 − 150 − 2 = 628, in the order outfit 2, 100, 105, 120 and ammo.
        Buy(120);
        Assert.Equal(3, ObscuredPrefs.GetInt("SilahTuru"));
        Assert.True(Find("Tabanca_1").activeSelf && Find("Tabanca_2").activeSelf);
        Run("send DukkanGM CephaneAl", "wait 0.1");
        Assert.Equal(1, ObscuredPrefs.GetInt("TabancaSarjor"));
        Assert.Equal("1", Get<UILabel>("MevcutMuhimmat").text);
        Assert.Equal(1000 - 100 - 20 - 100 - 150 - 2, (int)GM.OlenKurtMagazaPoint);
    }

    [Fact]
    public void TooFewPointsTurnTheBuyOffAndBuyNothing()
    {
        Story(10);
        // At 10 points each listed slot turns off the buy button, shows YetersizLes and records no
        // purchase, so points and HP50 stay unchanged.
        foreach (int id in new[] { 1, 101, 105, 106, 120, 124 })
        {
            Buy(id);
            Assert.False(Get<UIButton>("SatinAlTusu").enabled);
            Assert.True(Find("YetersizLes").activeSelf);
            Assert.Equal(0, ObscuredPrefs.GetInt("Urun" + id));
        }
        Assert.Equal(10, (int)GM.OlenKurtMagazaPoint);
        Assert.Equal(0, (int)GM.HP50);

        // Selecting slot 0 turns the buy button back on and hides the warning.
        Run("send Urun0 OnClick", "wait 0.1");
        Assert.True(Get<UIButton>("SatinAlTusu").enabled);
        Assert.Null(GameObject.Find("YetersizLes"));
    }

    [Fact]
    public void MissilesAreBoughtInOrder()
    {
        // 107 and 106 are refused before 105 and cost nothing. After 105, buying 106 and then 107
        // raises BombaLevel to 1 and then 2, for 600 points in all. Right after 106 the buy
        // collider is off.
        Story(1000);
        Buy(107);
        Buy(106);
        Assert.Equal(0, ObscuredPrefs.GetInt("Urun106") + ObscuredPrefs.GetInt("Urun107"));
        Assert.Equal(1000, (int)GM.OlenKurtMagazaPoint);
        Buy(105);
        Assert.Equal(0, (int)GM.BombaLevel);
        Buy(106);
        Assert.Equal(1, (int)GM.BombaLevel);
        Assert.False(Get<BoxCollider>("SatinAlTusu").enabled);
        Buy(107);
        Assert.Equal(2, (int)GM.BombaLevel);
        Assert.Equal(400, (int)GM.OlenKurtMagazaPoint);
    }

    [Fact]
    public void EachWeaponIsEquippedWithItsObjectsAndAnimators()
    {
        Story(2000);
        var dukkan = Get<DukkanGM>("DukkanGM");
        var anim = Get<Animator>("Mahluk");
        var shopAnim = Get<Animator>("MahlukShop");
        // After each purchase, all of these must match the weapon kind: the shown weapon objects,
        // SilahTuru, Silahli (on for kinds above 2), the Tabanca and G3 bools, and for kinds 0 to
        // 2 the mesh name Kilic1 to Kilic3.
        string[] weapons = { "Kilic", "Tabanca_1", "Tabanca_2", "Tufek_1", "Tufek_2", "G3Silah" };
        foreach (var (id, kind, shown, tabanca, g3) in new[] { (121, 4, "Tufek_1 Tufek_2", true, false), (122, 5, "G3Silah", false, true),
            (124, 1, "Kilic", false, false), (125, 2, "Kilic", false, false), (123, 0, "Kilic", false, false), (120, 3, "Tabanca_1 Tabanca_2", true, false) })
        {
            Buy(id);
            Assert.Equal(kind, (int)GM.SilahTuru);
            Assert.Equal(kind, ObscuredPrefs.GetInt("SilahTuru"));
            Assert.Equal(shown, string.Join(" ", weapons.Where(w => GameObject.Find(w) != null)));
            Assert.Equal(kind > 2, (bool)GM.Mahluk.Silahli);
            Assert.Equal(tabanca, anim.GetBool("Tabanca"));
            Assert.Equal(g3, shopAnim.GetBool("G3"));
            if (kind <= 2) Assert.Equal("Kilic" + (kind + 1), dukkan.Kilic.GetComponent<MeshFilter>().mesh.name);
        }
        // The six buys remove 1170 points in total, leaving 830.
        Assert.Equal(2000 - 250 - 400 - 120 - 250 - 150, (int)GM.OlenKurtMagazaPoint);
    }

    [Fact]
    public void SlotsDescribeTheirItemInTheGamesLanguage()
    {
        // Slot 101 shows its Turkish name, the description panel and SATIN AL. After a language
        // switch and a wait, the description turns English. The selected slot is tinted green.
        Story(0, "Türkçe");
        Run("send Urun101 OnClick", "wait 0.1");
        Assert.Equal("%50 SAĞLIK", Get<UILabel>("ItemAdi").text);
        Assert.Equal(1f, Get<TweenAlpha>("DukkanAciklama").value);
        Assert.Equal("SATIN AL", Get<UILabel>("SatinAlLabel").text);
        Localization.language = "English";
        Run("wait 0.1");
        Assert.Equal("You can use this package for one time 50% HP", Get<UILabel>("ItemAciklamasi").text);
        Assert.Equal(Color.green, Get<UIButton>("Urun101").defaultColor);

        // Outfit slot 3 clears the name, hides the panel, resets 101's tint to black and shows the
        // outfit on the shop model.
        Run("send Urun3 OnClick", "wait 0.1");
        Assert.Equal("", Get<UILabel>("ItemAdi").text);
        Assert.Equal(0f, Get<TweenAlpha>("DukkanAciklama").value);
        Assert.Equal(Color.black, Get<UIButton>("Urun101").defaultColor);
        Assert.Equal("Kiyafet3", Get<Renderer>("MahlukShop").material.mainTexture.name);

        // Slot 123 shows Sahipsin, and the button reads WEAR without any purchase.
        Run("send Urun123 OnClick", "wait 0.1");
        Assert.Equal("KATANA V1", Get<UILabel>("ItemAdi").text);
        Assert.Equal(1f, Get<TweenAlpha>("Sahipsin").value);
        Assert.Equal("WEAR", Get<UILabel>("SatinAlLabel").text);
    }

    [Fact]
    public void AmmoNeedsTheGunAndAReserveOfPoints()
    {
        // 154 − 150 for the pistol leaves 4 points. The ammo is priced x 2, yet CephaneAl adds no
        // magazine.
        Story(154);
        Buy(120);
        Assert.Equal(4, (int)GM.OlenKurtMagazaPoint);
        Run("send DukkanGM CephaneAl", "wait 0.1");
        Assert.Equal(0, (int)GM.TabancaSarjorSayisi);
        Assert.Equal("x 2", Get<UILabel>("MuhimmatFiyat").text);

        // A new run with 500 points selects 121 without buying it. CephaneAl then adds no shotgun
        // magazine and spends nothing.
        Story(500);
        Run("send Urun121 OnClick", "wait 0.1", "send DukkanGM CephaneAl", "wait 0.1");
        Assert.Equal(0, (int)GM.PompaliSarjorSayisi);
        Assert.Equal(500, (int)GM.OlenKurtMagazaPoint);
    }

    [Fact]
    public void SeriesModeSpawnsUpToTheServersLimitAndSendsTheScore()
    {
        UnityEngine.Random.seed = 7;
        using (Series())
        {
            // The limit is answered before any wait. By 2.5 s the spawner has read a limit of 2
            // and spawned 2, the no-internet panel is hidden and time runs.
            Game.Server.Answers["serimodslot.php"] = "2";
            Run("wait 2.5");
            var spawner = Get<SinirsizModSpawner>("GM");
            Assert.Equal(2, spawner.SpawnLimit);
            Assert.Equal(2, spawner.SpawnedKurt);
            Assert.Equal(0f, Get<TweenAlpha>("NetLazim").value);
            Assert.Equal(1f, Time.timeScale);

            GameObject enemy = Engine.Objects.First(g => g.activeInHierarchy && (g.GetComponent<Terorist_1_Kontrol>() != null || g.GetComponent<Terorist_2_Kontrol>() != null));
            // Killing one enemy by message drops the count to 1 and adds score, shown with group
            // separators. Within a second the spawner refills to the limit.
            enemy.SendMessage("Geber");
            Run("wait 0.1");
            Assert.Equal(1, spawner.SpawnedKurt);
            Assert.True(GM.Puan > 0);
            Assert.Equal(GM.Puan.ToString("n0"), Get<UILabel>("Puanlabel").text);
            Run("wait 1");
            Assert.Equal(2, spawner.SpawnedKurt);

            // The typed name and the current score reach the server and then the leaderboard, and
            // IsimAlpha shows.
            Run("type Isim Ayse Yilmaz", "send SkorPanel SkorGonder", "wait 0.1");
            Assert.Equal(("Ayse Yilmaz", (int)GM.Puan), Game.Server.scores.Single());
            Assert.Equal(("Ayse Yilmaz", (int)GM.Puan), Get<crLeaderboardsCS>("Leaderboard").Scores.Single());
            Assert.Equal(1f, Get<TweenAlpha>("IsimAlpha").value);
        }
    }

    [Fact]
    public void AnEmptyNameSendsAsMahlukAndAZeroScoreSendsNothing()
    {
        using (Series())
        {
            // A zero score sends nothing but still shows IsimAlpha.
            Run("wait 0.1", "send SkorPanel SkorGonder", "wait 0.1");
            Assert.Empty(Game.Server.scores);
            Assert.Equal(1f, Get<TweenAlpha>("IsimAlpha").value);

            // With 25 points and no typed name, the name sent is Mahluk, a space and digits.
            GM.Puan = 25;
            Run("send SkorPanel SkorGonder", "wait 0.1");
            Assert.Matches("^Mahluk [0-9]+$", Game.Server.scores.Single().Name);
            Assert.Equal(25, Game.Server.scores.Single().Score);
        }
    }

    [Fact]
    public void WithoutInternetTheGameWaitsAndChecksAgainAfterAMinute()
    {
        using (Series(online: false))
        {
            // By 59.8 s the no-internet panel is up and time is stopped. After the proxy is
            // switched on, the panel is still up at 59.9 s and gone by 60.1 s with time running,
            // so the recheck falls at the one-minute mark. Spawning resumes within the next
            // second.
            Run("wait 59.8");
            Assert.Equal(1f, Get<TweenAlpha>("NetLazim").value);
            Assert.Equal(0f, Time.timeScale);
            int spawned = Get<SinirsizModSpawner>("GM").SpawnedKurt;
            WebRequest.DefaultWebProxy = new WebProxy(Game.Server.Url);
            Run("wait 0.1");
            Assert.Equal(1f, Get<TweenAlpha>("NetLazim").value);
            Run("wait 0.2");
            Assert.Equal(0f, Get<TweenAlpha>("NetLazim").value);
            Assert.Equal(1f, Time.timeScale);
            Run("wait 1");
            Assert.True(Get<SinirsizModSpawner>("GM").SpawnedKurt > spawned);
        }
    }

    [Fact]
    public void NoSlotLimitFromTheServerSpawnsNothing()
    {
        using (Series())
        {
            // With no slot answer the 404 is logged and nothing spawns.
            Game.Server.Answers.TryRemove("serimodslot.php", out _);
            Run("wait 3");
            Assert.Contains("404 Not Found", Engine.Log);
            Assert.Equal(0, Get<SinirsizModSpawner>("GM").SpawnedKurt);
            Assert.DoesNotContain(Engine.Objects, g => g.name == "Teror1(Clone)" || g.name == "Teror_Molotof(Clone)");
        }
        using (Series())
        {
            // An HTML answer spawns nothing and logs no error.
            Game.Server.Answers["serimodslot.php"] = "<html>Hata</html>";
            Run("wait 3");
            Assert.Empty(Engine.Errors);
            Assert.Equal(0, Get<SinirsizModSpawner>("GM").SpawnedKurt);
        }
    }

    [Fact]
    public void RewardedAdPausesGivesAPackAndAStarHidesTheButtonAWhileAndGoesAfterThree()
    {
        using (Series())
        {
            // Showing the ad stops time; once it completes, time resumes, one HP50Seri pack is
            // added and the first star hides. The button stays hidden at 119.9 s and shows again
            // by 120.1 s.
            Run("wait 0.1", "send RewardHP ShowRewardedAd");
            Assert.Equal(1, Advertisement.Shown);
            Assert.Equal(0f, Time.timeScale);
            Run("wait 0.02");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1, (int)GM.HP50Seri);
            Assert.Equal(0f, Get<TweenAlpha>("Yildiz1").value);
            Assert.Equal(1f, Get<TweenAlpha>("Yildiz2").value);
            var button = Get<SinirsizModReward>("RewardHP").RewBtn;
            Run("wait 119.9");
            Assert.Equal(0f, button.value);
            Run("wait 0.2");
            Assert.Equal(1f, button.value);

            // Two more ads bring the packs to 3 and hide the second star. After the third ad the
            // button stays hidden even 121 s later.
            Run("send RewardHP ShowRewardedAd", "wait 0.1", "send RewardHP ShowRewardedAd", "wait 0.1");
            Assert.Equal(3, (int)GM.HP50Seri);
            Assert.Equal(0f, Get<TweenAlpha>("Yildiz2").value);
            Assert.Equal(3, Get<SinirsizModReward>("RewardHP").RewSayi);
            Assert.Equal(0f, button.value);
            Run("wait 121");
            Assert.Equal(0f, button.value);
        }
    }

    [Fact]
    public void SkippedFailedOrUnreadyAdsGiveNothing()
    {
        using (Series())
        {
            Run("wait 0.1");
            // Skipped and failed results are shown but leave time running, the reward menu hidden
            // and no pack given.
            foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
            {
                Advertisement.Result = result;
                Run("send RewardHP ShowRewardedAd", "wait 0.1");
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(0f, Get<TweenAlpha>("RewMenu").value);
            }
            // An unready ad is not shown at all, so Shown stays at 2 and the first star remains.
            Advertisement.Ready = false;
            Run("send RewardHP ShowRewardedAd", "wait 0.1");
            Assert.Equal(2, Advertisement.Shown);
            Assert.Equal(0, (int)GM.HP50Seri);
            Assert.Equal(0, Get<SinirsizModReward>("RewardHP").RewSayi);
            Assert.Equal(1f, Get<TweenAlpha>("Yildiz1").value);
        }
        // The story-mode scene has no RewardHP object.
        Story(0);
        Assert.Null(GameObject.Find("RewardHP"));
    }
}
