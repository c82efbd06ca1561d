/*
 * Builds the four scenes in code and registers each builder with Engine by name; Oyun and Oyun2
 * share one builder. Each builder creates objects with the helpers from Prefabs and fills the
 * scripts' fields inline, so the objects a field points to are created inside its set callback or
 * just before it. The builders read Prefabs' static fields, which Prefabs.Build must already have
 * filled, and prefix the server's Url to each php endpoint. The game scene is assembled in
 * dependency order: ground and spawn points, HUD, camera, player and guns, buttons, shop and score
 * panel, then the GM object whose scripts receive all of these.
 */
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using UnityEngine;
using static Prefabs;

/// <summary>
/// The scenes in build order (Intro, AnaMenu, Oyun, Oyun2), each built as the Unity scene holds it:
/// its objects, components, tags, inspector values and references. URL fields point at the game
/// server stand-in.
/// </summary>
public static class Scenes
{
    public static void Register(GameServer server)
    {
        // The builders are stored, not run. The lambdas capture server, so every load uses the
        // same instance.
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("AnaMenu", () => AnaMenu(server));
        Engine.RegisterScene("Oyun", () => Oyun(server));
        Engine.RegisterScene("Oyun2", () => Oyun(server));
    }

    /// <summary>
    /// Creates four objects, each holding one script.
    /// </summary>
    static void Intro()
    {
        Add<IntroToMenu>(Obj("IntroToMenu"));
        Add<Reklam_1>(Obj("Reklam_1"));
        Add<Reklam10DK>(Obj("Reklam10DK"));
        Add<GoogleMobileAdsDemoScript>(Obj("GoogleMobileAds"));
    }

    /// <summary>
    /// Both helpers return the new component rather than its GameObject.
    /// </summary>
    static TweenAlpha Tween(string name, GameObject parent = null) { return Add<TweenAlpha>(Obj(name, parent)); }

    static UILabel Label(string name, string text = "", GameObject parent = null) { return Add<UILabel>(Obj(name, parent), l => l.text = text); }

    static void AnaMenu(GameServer server)
    {
        // The button object is made before MenuManager so that its lock child, collider and label
        // exist inside the callback. The collider starts disabled and the label grey.
        var seriButon = Obj("SeriModu");
        var menu = Add<MenuManager>(Obj("MenuManager"), m =>
        {
            m.SeriKilit = Obj("SeriKilit", seriButon);
            m.SeriBox = Box(seriButon, 1f);
            m.SeriBox.enabled = false;
            m.SeriLabl = Add<UILabel>(seriButon, l => { l.text = "SERİ MOD"; l.color = new Color(0.5f, 0.5f, 0.5f); });
            m.TR = Obj("TR");
            m.EN = Obj("EN");
            m.UyariGrupSeriKapali = Tween("UyariGrupSeriKapali");
            m.UyariGrupSeriAcik = Tween("UyariGrupSeriAcik");
        });
        // The leaderboard script is created first so that CekHepsini can store it.
        var lider = Add<crLeaderboardsCS>(Obj("Leaderboard"));
        Add<CekHepsini>(Obj("CekHepsini"), c =>
        {
            c.Lider = lider;
            c.DuyuruPaneli = Tween("DuyuruPaneli");
            c.DuyuruLabel = Label("DuyuruLabel");
            c.Men = menu;
            // Each URL is the server's Url with a php name appended.
            c.urlDb = server.Url + "db.php";
            c.urlDuyurular = server.Url + "duyuruacikmi.php";
            c.Duyuru = server.Url + "duyuru.php";
            c.basuyarilar = server.Url + "uyarilar.php";
            c.urlSeri = server.Url + "seri.php";
        });
        var lig = Add<BossligHandler>(Obj("BossLig"), b => { b.GizlenecekMenu = Tween("BossLigMenu"); b.GizlenecekMenu2 = Tween("YukleniyorMenu"); });
        var fight = Obj("BossFightButon", at: new Vector3(0, -2, 0));
        // Boss entries 1 to 8 sit along x at twice their number, so Boss3 is at x 6. All of them
        // share the one fight button placed below.
        for (int id = 1; id <= 8; id++)
        {
            var boss = Obj("Boss" + id, at: new Vector3(id * 2, 0, 0));
            Add<UISprite>(boss);
            // A per-iteration copy. A for loop's variable is shared by every closure over it,
            // although Add runs the lambda before the next iteration.
            int bossId = id;
            Add<BossLig_Unlocker>(boss, u =>
            {
                u.ID = bossId;
                // Each icon starts black.
                u.BossIcon = Add<UITexture>(Obj("Boss" + bossId + "Icon", boss), t => t.color = Color.black);
                u.Kilit = Obj("Boss" + bossId + "Kilit", boss);
                u.Blig = lig;
                u.FightButon = fight;
            });
        }
    }

    /// <summary>
    /// Creates a clickable object using the 1-unit trigger cube from Box.
    /// </summary>
    static GameObject Button(string name, GameObject parent = null)
    {
        var go = Obj(name, parent);
        Box(go, 1f);
        return go;
    }

    static void Oyun(GameServer server)
    {
        // The ground box is 100×1×100 at y −0.5, so its top face sits at y 0.
        Obj("Yer", tag: "Yer", at: new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        // A 6-unit trigger tagged KameraDegis, placed 20 ahead on z.
        Box(Obj("KameraDegis", tag: "KameraDegis", at: new Vector3(0, 0, 20)), 6f);
        // Four spawn points 12 out along the x and z axes, named SpawnNoktasi1 to SpawnNoktasi4
        // from the Select index plus one. The same array goes to OyunMenejeri, LevelManageri and
        // SinirsizModSpawner.
        var spawns = new[] { new Vector3(12, 0, 0), new Vector3(-12, 0, 0), new Vector3(0, 0, 12), new Vector3(0, 0, -12) }
            .Select((p, i) => Obj("SpawnNoktasi" + (i + 1), at: p).transform).ToArray();
        // Two boss spawns at z ±15. BossFightSpawner gets only the first; LevelManageri gets both.
        var bossSpawns = new[] { Obj("BossSpawn1", at: new Vector3(0, 0, 15)).transform, Obj("BossSpawn2", at: new Vector3(0, 0, -15)).transform };

        // HUD
        var ui = Obj("UIRoot");
        var pauseButon = Button("PauseButon", ui);
        var pauseCizgi = Label("PauseCizgi", "||", pauseButon);
        // The bars start empty, with fillAmount 0.
        var hpBar = Add<UITexture>(Obj("HPBar", ui), t => t.fillAmount = 0);
        var ultiButon = Button("UltiButon", ui);
        var ultiAlpha = Add<TweenAlpha>(ultiButon);
        var ultiUI = Add<UITexture>(Obj("UltiUI", ultiButon), t => t.fillAmount = 0);
        var uyari = Obj("UyariLabel", ui);
        Add<UILabel>(uyari);
        Add<TweenAlpha>(uyari);
        Obj("DusukHP", ui, "DusukHP");
        var kursunLabel = Label("KursunGostergesi", "", ui);
        Obj("SilahNisangah", ui, "OdakSilah");
        // Its UISlider and TweenAlpha are handed to LevelManageri further down.
        var bossBar = Obj("BossBar", ui, "BOSSHEALTH");
        Add<UISlider>(bossBar);
        var bossBarAlpha = Add<TweenAlpha>(bossBar);
        Label("LiderYazi", "", ui).tag = "LiderYazi";
        var muzik = Obj("Muzik");
        Add<AudioSource>(muzik);
        Add<music>(muzik);

        // Camera
        var kamera = Obj("MainCamera", at: new Vector3(0, 8, -10));
        Add<Camera>(kamera);
        var rpgCam = Add<DemoRpgGameCS>(kamera);
        var dukkanCam = Add<Camera>(Obj("DukkanCam"));
        dukkanCam.enabled = false;
        Add<FPSDisplay>(Obj("FPS"));

        // Player
        var mahluk = Obj("Mahluk", tag: "Player");
        Box(mahluk, 1.2f, 1f);
        Add<Animator>(mahluk);
        var body = Obj("Body", mahluk, "Body");
        Box(body, 0.6f, 1f);
        Add<AudioSource>(body).enabled = false;
        Add<DamageHandlerMahluk>(body);
        Add<MahlukAtesTrigger>(mahluk);
        var vucut = Obj("MahlukVucut", mahluk, "GiyiebilirVucut");
        Add<Renderer>(vucut).material = new Material { name = "MahlukVucut" };
        var odakBaslangic = Obj("OdakBaslangic", at: new Vector3(0, 0, 5));
        // KilicCekSes takes the first KilicSesleri entry, and the four list fields take whole
        // lists. These lists exist only after Prefabs.Build has run.
        Add<MahlukAnaKontrol>(mahluk, m =>
        {
            m.HPBar = hpBar;
            m.target = odakBaslangic.transform;
            m.KilicCekSes = KilicSesleri[0];
            m.GMST = rpgCam;
            m.AtakKilicSesleri = KilicSesleri;
            m.DMGSesleri = AciSesleri;
            m.AyakSesleri = AyakSesleri;
            m.BossKesmeSesleri = KesmeSesleri;
        });
        // Added after the player exists, so the follow target can be set.
        Add<CameraFollow>(kamera, c => c.target = mahluk.transform);
        var kilic = Obj("Kilic", mahluk, "Kilic", new Vector3(0.5f, 1f, 0.5f));
        Box(kilic, 0.3f);
        Add<MeshFilter>(kilic);
        Add<Renderer>(kilic);

        // Weapons: the pistol and shotgun pairs and the G3, with the shared ammo label.
        var tabanca1 = Gun<SilahKontrol>("Tabanca_1", mahluk, true, 7, KursunTekli, kursunLabel);
        var tabanca2 = Gun<SilahKontrol>("Tabanca_2", mahluk, false, 7, KursunTekli, kursunLabel);
        tabanca1.GetComponent<SilahKontrol>().DigerSilah = tabanca2.GetComponent<SilahKontrol>();
        tabanca2.GetComponent<SilahKontrol>().DigerSilah = tabanca1.GetComponent<SilahKontrol>();
        var tufek1 = Gun<TufekKontrol>("Tufek_1", mahluk, true, 2, KursunSawed, kursunLabel);
        var tufek2 = Gun<TufekKontrol>("Tufek_2", mahluk, false, 2, KursunSawed, kursunLabel);
        tufek1.GetComponent<TufekKontrol>().DigerSilah = tufek2.GetComponent<TufekKontrol>();
        tufek2.GetComponent<TufekKontrol>().DigerSilah = tufek1.GetComponent<TufekKontrol>();
        var g3 = Gun<G3Kontrol>("G3Silah", mahluk, true, 20, KursunG3, kursunLabel);

        // Buttons
        var atakO = Button("AtakO", ui);
        Add<MahlukObutton>(atakO);
        var atakX = Button("AtakX", ui);
        // Both attack buttons use MahlukObutton, and Atak2 marks the X button.
        Add<MahlukObutton>(atakX, b => b.Atak2 = true);
        var hpButon = Button("HPButon", ui);
        Add<TweenAlpha>(hpButon);
        Add<HPKullan>(hpButon, h => { h.YirmiBeslik = Tween("YirmiBeslik", hpButon); h.Ellilik = Tween("Ellilik", hpButon); h.KalpSesi = KalpSesi; });
        // Two counters sit on the HP button: HP25Sayi has Yirmibeslik set, and HP50Sayi keeps the
        // default.
        Add<HPSayiKontrol>(Label("HP25Sayi", "", hpButon).gameObject, h => h.Yirmibeslik = true);
        Add<HPSayiKontrol>(Label("HP50Sayi", "", hpButon).gameObject);
        var dukkanButon = Button("DukkanButon", ui);
        var rewardHP = Button("RewardHP", ui);
        // Starts inactive; SinirsizModReward and OyunMenejeri hold it.
        rewardHP.SetActive(false);

        // Shop
        var shop = Obj("Dukkan");
        var mahlukShop = Obj("MahlukShop", shop);
        Add<Animator>(mahlukShop);
        var shopRend = Add<Renderer>(mahlukShop);
        shopRend.material = new Material { name = "MahlukShop" };
        var satinAl = Button("SatinAlTusu", shop);
        Add<TweenAlpha>(satinAl);
        // Three mesh and material pairs, handed to DukkanGM by index.
        var meshes = new[] { new Mesh { name = "Kilic1" }, new Mesh { name = "Kilic2" }, new Mesh { name = "Kilic3" } };
        var mats = new[] { new Material { name = "Kilic1" }, new Material { name = "Kilic2" }, new Material { name = "Kilic3" } };
        var shopKatana = Obj("ShopKatana", shop);
        Add<MeshFilter>(shopKatana);
        Add<Renderer>(shopKatana);
        var dukkan = Add<DukkanGM>(Obj("DukkanGM", shop), d =>
        {
            d.FiyatGosterge = Label("FiyatGosterge", "", shop);
            d.SatinAlTusu = Add<UIButton>(satinAl);
            d.SatinAlLabel = Label("SatinAlLabel", "", satinAl);
            d.YetersizLes = Obj("YetersizLes", shop, active: false);
            d.Kiyafetler = Kiyafetler;
            d.MahlukShop = mahlukShop;
            d.ShopKatana = shopKatana;
            d.ShopTabanca_1 = Obj("ShopTabanca_1", shop);
            d.ShopTabanca_2 = Obj("ShopTabanca_2", shop);
            d.MahlukMagazaRend = shopRend;
            d.SahipsinAlpha = Tween("Sahipsin", shop);
            d.FiyatAlpha = Tween("Fiyat", shop);
            d.DukkanAciklama = Tween("DukkanAciklama", shop);
            d.ItemAdi = Label("ItemAdi", "", shop);
            d.ItemAciklamasi = Label("ItemAciklamasi", "", shop);
            d.MuhimmatMenusu = Tween("MuhimmatMenusu", shop);
            d.MuhimmatFiyat = Label("MuhimmatFiyat", "", shop);
            d.MevcutMuhimmat = Label("MevcutMuhimmat", "", shop);
            d.RenkKullan = new Color32(255, 200, 0, 255);
            d.Kilic = kilic;
            d.Kilic1Mesh = meshes[0]; d.Kilic2Mesh = meshes[1]; d.Kilic3Mesh = meshes[2];
            d.Kilic1Mat = mats[0]; d.Kilic2Mat = mats[1]; d.Kilic3Mat = mats[2];
            d.Tabanca_1 = tabanca1; d.Tabanca_2 = tabanca2; d.Tufek_1 = tufek1; d.Tufek_2 = tufek2; d.G3Silah = g3;
            d.TabancaIkaz = Tween("TabancaIkaz", shop);
            d.PompaliIkaz = Tween("PompaliIkaz", shop);
            d.G3Ikaz = Tween("G3Ikaz", shop);
        });
        var kullaniyor = Obj("KullaniyorUyari", shop);
        var kullaniyorSilah = Obj("KullaniyorSilahUyari", shop);
        // Maps item ID to price. IDs from 105 upward, except 123, are built locked: 105 gets a
        // lock child plus a KİLİTLİ label with UnlockYaziKontrol, while 101 and 123 get neither.
        var prices = new Dictionary<int, int> { { 0, 0 }, { 1, 50 }, { 2, 100 }, { 3, 150 }, { 4, 200 }, { 5, 300 }, { 100, 20 }, { 101, 35 },
            { 105, 100 }, { 106, 200 }, { 107, 300 }, { 120, 150 }, { 121, 250 }, { 122, 400 }, { 123, 0 }, { 124, 120 }, { 125, 250 } };
        foreach (var price in prices)
        {
            var slot = Button("Urun" + price.Key, shop);
            Add<UIButton>(slot, b => b.defaultColor = Color.black);
            bool locked = price.Key >= 105 && price.Key != 123;
            Add<DukkanItemSec>(slot, s =>
            {
                // price is a fresh foreach variable on each pass and the callback runs at once, so
                // each slot keeps its own ID and price.
                s.ID = price.Key;
                s.Fiyat = price.Value;
                // All slots share the same two warning objects.
                s.KullanionUyari = kullaniyor;
                s.KullanionUyariSilah = kullaniyorSilah;
                // Slots that are not locked get a null Kilit.
                s.Kilit = locked ? Obj("Kilit" + price.Key, slot) : null;
            });
            if (locked) Add<UnlockYaziKontrol>(Label("Unlock" + price.Key, "KİLİTLİ", shop).gameObject, u => u.AcilacakID = price.Key);
        }

        // Series mode: score, reward, internet check
        var lider = Add<crLeaderboardsCS>(Obj("Leaderboard"), l => l.onlinePHPURL = server.Url + "leaderboard.php");
        Add<SinirsizModSkor>(Obj("SkorPanel", ui), s => { s.Isim = Add<UIInput>(Obj("Isim", ui)); s.InptAlpha = Tween("IsimAlpha", ui); s.PuanFnl = Label("PuanFnl", "", ui); });
        var seriMod = Tween("SeriModAcildi", ui);

        // Game manager object: OyunMenejeri, LevelManageri and the mode scripts.
        var gmObj = Obj("GM");
        // OyunMenejeri is filled from objects already made above, such as the pause button and its
        // label, spawn points, ulti UI, shop camera and labels. It also takes Bombalar and the
        // head materials from Prefabs.
        var gm = Add<OyunMenejeri>(gmObj, g =>
        {
            g.PauseMenu = Tween("PauseMenu", ui);
            g.PauseButon = pauseButon;
            g.OlumMenusu = Tween("OlumMenusu", ui);
            g.OlumMenusuSinirsiz = Tween("OlumMenusuSinirsiz", ui);
            g.Level = 1;
            g.SilahSarjorDegistirmeSuresi = 1f;
            g.Puanlabel = Label("Puanlabel", "", ui);
            g.PauseCizgi = pauseCizgi;
            g.PuanCevresi = Tween("PuanCevresi", ui);
            g.OlenKurtLabel = Label("OlenKurtLabel", "", ui);
            g.SpawnListe = spawns;
            g.UltiUI = ultiUI;
            g.UltiBtnAlpha = ultiAlpha;
            g.KurtSayaci = Label("KurtSayaci", "", ui);
            g.RpgCam = rpgCam;
            g.DukkanTween = Tween("DukkanPanel", ui);
            g.DukkanCam = dukkanCam;
            g.MagazaOlenKurtLabel = Label("MagazaOlenKurtLabel", "", shop);
            g.UyariLabel = uyari;
            g.BombaGM = Bombalar;
            g.Kiyafet1Terorist_2_KirmiziUst = new Material { name = "Kiyafet1Terorist_2_KirmiziUst" };
            g.Kiyafet1Terorist_2_KirmiziAlt = new Material { name = "Kiyafet1Terorist_2_KirmiziAlt" };
            g.Kiyafet1Terorist_3_KirmiziUst = new Material { name = "Kiyafet1Terorist_3_KirmiziUst" };
            g.Kiyafet1Terorist_3_KirmiziAlt = new Material { name = "Kiyafet1Terorist_3_KirmiziAlt" };
            g.Kiyafet1Terorist_4_YesilUst = new Material { name = "Kiyafet1Terorist_4_YesilUst" };
            g.Kiyafet1Terorist_4_YesilAlt = new Material { name = "Kiyafet1Terorist_4_YesilAlt" };
            g.Terorist_1KafaAcik = KafaAcik;
            g.Terorist_1KafaKapali = KafaKapali;
            g.MagazaKapa = dukkanButon.GetComponent<BoxCollider>();
            g.UltiButon = ultiButon;
            g.RewardHP = rewardHP;
            g.SeriMod = seriMod;
        });
        // Needs gm, so it comes after OyunMenejeri. Its three TweenAlphas start at value 1.
        Add<SinirsizModReward>(rewardHP, r =>
        {
            r.GM = gm;
            r.RewMenu = Tween("RewMenu", ui);
            r.RewBtn = Add<TweenAlpha>(rewardHP, t => t.value = 1);
            r.Yildiz1 = Add<TweenAlpha>(Obj("Yildiz1", rewardHP), t => t.value = 1);
            r.Yildiz2 = Add<TweenAlpha>(Obj("Yildiz2", rewardHP), t => t.value = 1);
        });
        // Added disabled. It is built before LevelManageri, which stores it as BFS.
        var bfs = Add<BossFightSpawner>(gmObj, b => { b.SpawnPoz = bossSpawns[0]; b.enabled = false; });
        var lvl = Add<LevelManageri>(gmObj, l =>
        {
            l.CanBossBar = bossBar.GetComponent<UISlider>();
            l.CanBossBarAlpha = bossBarAlpha;
            l.SpawnListe = spawns;
            l.Teror1Bicak = Teror1Bicak;
            l.Teror1 = Teror1;
            l.Teror1_YereYatan = Teror1_YereYatan;
            l.Teror_Molotof = Teror_Molotof;
            l.TerorCanliBomba = TerorCanliBomba;
            l.BossSpawnListe = bossSpawns;
            // One entry per level from 0 to 41, 42 in all, appended in order. LevelSpawn is 3 plus
            // half the level rounded down, and LevelSpawnTekSefer is 2 plus a tenth of it: level 0
            // gives 3 and 2, level 25 gives 15 and 4, and level 41 gives 23 and 6. SpawnCoolSure
            // is 1.5 for each level.
            for (int level = 0; level <= 41; level++)
            {
                l.LevelSpawn.Add(3 + level / 2);
                l.LevelSpawnTekSefer.Add(2 + level / 10);
                l.SpawnCoolSure.Add(1.5f);
            }
            l.NWSes = YeniWaveSes;
            l.NextWaveGosterge = Tween("NextWave", ui);
            l.TimerLabel = Label("TimerLabel", "", ui);
            l.Muzik = muzik;
            l.SeriMod = seriMod;
            l.OyunBitti = Tween("OyunBittiPanel", ui);
            l.BFS = bfs;
        });
        var tutorMenu = Obj("TutorMenu", ui);
        Add<TutorBaslat>(gmObj, t =>
        {
            // TutorBaslat is added disabled, like SinirsizModSpawner and NetBaglantisi below.
            t.enabled = false;
            t.TutorMenu = tutorMenu;
            t.TutorMenusu = Add<TweenAlpha>(tutorMenu);
            t.DemoCam = rpgCam;
            t.GM = gm;
            t.AtakO = atakO;
            t.AtakX = atakX;
            t.F16Saldirisi = ultiButon;
            t.F16SaldirisiFake = Button("F16SaldirisiFake", ui);
            t.F16SaldirisiFake.SetActive(false);
            t.Tut1 = Obj("Tut1", tutorMenu, active: false);
            t.Tut2 = Obj("Tut2", tutorMenu, active: false);
            t.Tut3_yazi = Obj("Tut3_yazi", tutorMenu, active: false);
            t.Tut4_Yazi = Obj("Tut4_Yazi", tutorMenu, active: false);
            t.Tut5_Yazi = Obj("Tut5_Yazi", tutorMenu, active: false);
            t.Tut6_Yazi = Obj("Tut6_Yazi", tutorMenu, active: false);
            // Four tutorial enemies are copied from the prefabs to the corners (±6, 0, ±6) and
            // left inactive. The bomb sits one unit above Tut_Bomba_Teror's spot and also starts
            // inactive.
            t.Tut_1_Teror = TutorEnemy("Tut_1_Teror", Teror1Bicak, new Vector3(6, 0, 6));
            t.Tut_2_Teror = TutorEnemy("Tut_2_Teror", Teror1Bicak, new Vector3(-6, 0, 6));
            t.Tut_3_Teror = TutorEnemy("Tut_3_Teror", Teror1, new Vector3(6, 0, -6));
            t.Tut_Bomba_Teror = TutorEnemy("Tut_Bomba_Teror", Teror1, new Vector3(-6, 0, -6));
            t.terorbombasi = Obj("TerorBombasi", at: new Vector3(-6, 1, -6), tag: "Bomba", active: false);
            Box(t.terorbombasi, 2f);
            t.PauseBtn = pauseButon;
            t.Muzik = muzik;
        });
        Add<SinirsizModSpawner>(gmObj, s =>
        {
            s.enabled = false;
            s.Teror1 = Teror1;
            s.Teror1_YereYatan = Teror1_YereYatan;
            s.Teror_Molotof = Teror_Molotof;
            s.TerorCanliBomba = TerorCanliBomba;
            s.SpawnListe = spawns;
            s.Ulti = ultiButon;
            // Uses serimodslot.php on the server.
            s.urlDb = server.Url + "serimodslot.php";
        });
        Add<NetBaglantisi>(gmObj, n => { n.enabled = false; n.NetLazim = Tween("NetLazim", ui); });
        // Stores the two toggles, the music object's music script and LevelManageri.
        Add<GecisMuzikKapat>(Obj("MuzikAyar", ui), m =>
        {
            m.GecisMuzik = Add<UIToggle>(Obj("GecisMuzikToggle", ui));
            m.Muzik = Add<UIToggle>(Obj("MuzikToggle", ui));
            m.Mzk = muzik.GetComponent<music>();
            m.Lvl = lvl;
        });
    }

    /// <summary>A tutorial enemy placed in the scene, waiting inactive until the tutorial releases it.</summary>
    static GameObject TutorEnemy(string name, GameObject prefab, Vector3 at)
    {
        // Instantiate names the copy after the prefab, so the name is replaced. The prefab must
        // carry Terorist_1_Kontrol, as Teror1 and Teror1Bicak do.
        var enemy = (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
        enemy.name = name;
        enemy.GetComponent<Terorist_1_Kontrol>().TutorTeror = true;
        enemy.SetActive(false);
        return enemy;
    }

    static GameObject Gun<T>(string name, GameObject mahluk, bool sag, int sarjor, GameObject kursun, UILabel label) where T : MonoBehaviour
    {
        // Fields are set by reflection on T's public fields, so each named field must exist on T;
        // otherwise GetField returns null and SetValue throws. The types used are SilahKontrol,
        // TufekKontrol and G3Kontrol.
        var gun = Obj(name, mahluk, at: new Vector3(sag ? 0.5f : -0.5f, 1.2f, 0.4f));
        var script = Add<T>(gun);
        var f = typeof(T);
        f.GetField("SilahSarjorIkaz").SetValue(script, Tween(name + "SarjorIkaz", gun));
        f.GetField("SilahSarjorDegisiyom").SetValue(script, Tween(name + "SarjorDegisiyor", gun));
        f.GetField("SilahSarjorBos").SetValue(script, Obj(name + "SarjorBos", gun, active: false));
        // In the gun's local space, the muzzle point is 0.5 ahead and the barrel point 0.6 ahead.
        // The case exit is at +0.1 on x and y, and the magazine drop 0.2 below.
        f.GetField("MuzzlePoz").SetValue(script, Obj("MuzzlePoz", gun, at: new Vector3(0, 0, 0.5f)).transform);
        f.GetField("NamluPoz").SetValue(script, Obj("NamluPoz", gun, at: new Vector3(0, 0, 0.6f)).transform);
        f.GetField("KovanCikisi").SetValue(script, Obj("KovanCikisi", gun, at: new Vector3(0.1f, 0.1f, 0)).transform);
        f.GetField("SarjorBosaltmaYeri").SetValue(script, Obj("SarjorBosaltmaYeri", gun, at: new Vector3(0, -0.2f, 0)).transform);
        // sag sets both SiraBende and Sag. Tekli is true for each gun built here.
        f.GetField("SiraBende").SetValue(script, sag);
        f.GetField("Tekli").SetValue(script, true);
        f.GetField("Sag").SetValue(script, sag);
        f.GetField("Kursun").SetValue(script, kursun.GetComponent<Rigidbody>());
        f.GetField("SarjorBuyuklugu").SetValue(script, sarjor);
        f.GetField("KursunGostergesi").SetValue(script, label);
        // Only TufekKontrol gets a TweenRotation, as SawedAc1.
        if (script is TufekKontrol tufek) tufek.SawedAc1 = Add<TweenRotation>(gun);
        // Guns start inactive.
        gun.SetActive(false);
        return gun;
    }
}
