/*
 * Builds the prefabs that the scenes and scripts use by assembling GameObjects from components and
 * inspector values and handing each to Engine.Prefab. Build drives it in dependency order: effect
 * and sound placeholders first, then bullets, fire, bombs and the HP box, then corpses, the enemy
 * kinds and the bosses, because later prefabs store references to earlier ones. Results go into
 * the public static fields, and the prefabs loaded by path are also registered through Res. Boss
 * scripts are found and filled by name through reflection, so one loop builds all eight bosses.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The prefabs, as the game's assets hold them: enemies, corpses, bosses, bullets, bombs, fire and
/// the HP box with their scripts and inspector values; effects, sounds and art are blank
/// placeholders. Those that scripts load by path are registered under their Resources paths.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// These are filled by Build and stay null until it has run; the scene builders in Scenes read
    /// them.
    /// </summary>
    public static GameObject Teror1, Teror1Bicak, Teror1_YereYatan, Teror_Molotof, TerorCanliBomba;
    public static GameObject[] Bombalar;
    public static GameObject KursunTekli, KursunSawed, KursunG3, TerorKursun, HPKutu, Ates, Molotof, MolotofBerko;
    public static List<GameObject> KilicSesleri, AciSesleri, AyakSesleri, KesmeSesleri;
    public static GameObject KalpSesi, YeniWaveSes, KanFx;
    public static Material KafaAcik, KafaKapali;
    public static Texture[] Kiyafetler;

    /// <summary>
    /// The parent is attached before the local position is set, so at is relative to the parent, or
    /// to the world when there is none. Activation comes last, so an object made with active false
    /// is built inactive.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = null, Vector3? at = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = at ?? Vector3.zero;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The set callback runs right after AddComponent and before the caller gets the component, so
    /// fields can be set inline within one expression.
    /// </summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    /// <summary>
    /// Makes a cube collider with edge size, its center raised by height. For example, Box(root,
    /// 1f, 1f) gives a 1×1×1 box centered one unit up. Colliders are triggers unless trigger is
    /// false.
    /// </summary>
    public static BoxCollider Box(GameObject go, float size, float height = 0f, bool trigger = true)
    {
        return Add<BoxCollider>(go, b => { b.size = new Vector3(size, size, size); b.center = new Vector3(0, height, 0); b.isTrigger = trigger; });
    }

    /// <summary>
    /// Returns its argument unchanged, so a registration can wrap the expression that builds the
    /// prefab.
    /// </summary>
    static GameObject Res(string path, GameObject prefab)
    {
        Engine.RegisterResource(path, prefab);
        return prefab;
    }

    /// <summary>A placeholder that removes itself, as effects and sounds do.</summary>
    static GameObject Blank(string name, bool sound = false, float life = 2f)
    {
        var go = Obj(name);
        if (sound) Add<AudioSource>(go);
        // life becomes OtoYoket's YoketSure. It defaults to 2, while the muzzle placeholders use
        // 0.2.
        Add<OtoYoket>(go, o => o.YoketSure = life);
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Name and tag are passed separately, so the two bottle prefabs can differ in name yet share
    /// the tag Molotof. The script callback runs once the 0.2 trigger box and the Rigidbody exist.
    /// </summary>
    static GameObject Bullet(string name, string tag, Action<GameObject> script)
    {
        var go = Obj(name, tag: tag);
        Box(go, 0.2f);
        Add<Rigidbody>(go);
        script(go);
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Each slot gets its own material named after the object and its index; Govde gets GovdeMat0
    /// to GovdeMat2. material is also pointed at slot 0.
    /// </summary>
    static Renderer Mesh(GameObject go, int slots)
    {
        var mats = new Material[slots];
        for (int i = 0; i < slots; i++) mats[i] = new Material { name = go.name + "Mat" + i };
        return Add<Renderer>(go, r => { r.materials = mats; r.material = mats[0]; });
    }

    /// <summary>
    /// The order carries the references. KanFx must exist before the bullets, KalpSesi before the
    /// HP box, and HPKutu before the corpses. TerorKursun and KilicSesleri must exist before the
    /// enemies, and Ates before both bottles, which in turn come before Terrorist2 and the bosses.
    /// Moving a step earlier would store a null.
    /// </summary>
    public static void Build()
    {
        KafaAcik = new Material { name = "Terorist_1KafaAcik" };
        KafaKapali = new Material { name = "Terorist_1KafaKapali" };
        Kiyafetler = new Texture[6];
        for (int i = 0; i < Kiyafetler.Length; i++) Kiyafetler[i] = new Texture { name = "Kiyafet" + i };
        KanFx = Blank("KanFx");
        KilicSesleri = new List<GameObject> { Blank("KilicSes1", true), Blank("KilicSes2", true) };
        AciSesleri = new List<GameObject> { Blank("AciSes1", true), Blank("AciSes2", true) };
        AyakSesleri = new List<GameObject> { Blank("AyakSes1", true) };
        KesmeSesleri = new List<GameObject> { Blank("KesmeSes1", true), Blank("KesmeSes2", true) };
        KalpSesi = Blank("KalpSesi", true);
        YeniWaveSes = Blank("_YeniWaveSes", true);

        // Each placeholder is named by the text after the last slash, so
        // Prefabler/BOSSLAR/BossPatla becomes BossPatla, while the full path is its registration
        // key.
        foreach (string effect in new[] { "Prefabler/KanFiskir_Teror", "Prefabler/_PatlamaFX", "Prefabler/_UltiBombaPatlat", "Prefabler/_SawedOffPatlama",
            "Prefabler/BOSSLAR/BossPatla", "Prefabler/BOSSLAR/KanFiskir_1", "Prefabler/_TabancaMuzzle", "Prefabler/_SawedOffMuzzle", "Prefabler/_G3Muzzle",
            "Prefabler/Mahluk/_SarjorSilah", "Prefabler/Mahluk/_SawedOffKovan" })
            Res(effect, Blank(effect.Substring(effect.LastIndexOf('/') + 1)));
        // Sound placeholders are named the same way but also carry an AudioSource.
        foreach (string sound in new[] { "Sesler/Ulti/_F16Sesi", "Sesler/OlmeSesi/_BombaPatlaSes", "Sesler/BOSS/_BossPatlaSes", "Sesler/Mahluk/_TabancaBos",
            "Sesler/Mahluk/_TabancaSarjorAt", "Sesler/Mahluk/_TabancaSarjorTak" })
            Res(sound, Blank(sound.Substring(sound.LastIndexOf('/') + 1), true));
        // Unlike the Blank placeholders, this one has a Rigidbody, so it moves under physics until
        // its OtoYoket time of 2 runs out.
        var kovan = Obj("_Kovan");
        Add<Rigidbody>(kovan);
        Add<OtoYoket>(kovan, o => o.YoketSure = 2);
        Res("Prefabler/Mahluk/_Kovan", Engine.Prefab(kovan));

        // A 4-unit trigger cube carrying CanliBombaDamageVer, with an OtoYoket time of 1.
        var patlamaCanli = Obj("_PatlamaCanli");
        Box(patlamaCanli, 4f);
        Add<CanliBombaDamageVer>(patlamaCanli);
        Add<OtoYoket>(patlamaCanli, o => o.YoketSure = 1);
        Res("Prefabler/_PatlamaCanli", Engine.Prefab(patlamaCanli));

        // The three player bullets share TabancaKursun and differ only in damage: 1 for Tekli and
        // Sawed, 4 for G3.
        KursunTekli = Bullet("Kursun_Tekli", "Kursun_Tekli", go => Add<TabancaKursun>(go, k => { k.KanFx = KanFx; k.Damage = new[] { 1 }; }));
        KursunSawed = Bullet("Kursun_Sawed", "Kursun_Sawed", go => Add<TabancaKursun>(go, k => { k.KanFx = KanFx; k.Damage = new[] { 1 }; }));
        KursunG3 = Bullet("Kursun_G3", "Kursun_G3", go => Add<TabancaKursun>(go, k => { k.KanFx = KanFx; k.Damage = new[] { 4 }; }));
        // The enemy bullet's Damage array holds six values, 4 through 9.
        TerorKursun = Bullet("TerorKursun", "TerorKursun", go => Add<Teror_1Kursun>(go, k => { k.KanFx = KanFx; k.Damage = new[] { 4, 5, 6, 7, 8, 9 }; }));

        // Ates is built before the bottles, since each bottle's script stores it as AtesPref.
        var ates = Obj("Ates", tag: "Ates");
        Box(ates, 2f);
        Add<AtesIci>(ates);
        Ates = Engine.Prefab(ates);
        Molotof = Bullet("MolotofMermi", "Molotof", go => Add<MolotofCarpti>(go, m => m.AtesPref = Ates));
        MolotofBerko = Bullet("MolotofBerko", "Molotof", go => Add<MolotofCarptiBerko>(go, m => m.AtesPref = Ates));

        // The three bombs have trigger cubes that grow with the index: edge 1, 2 and 3 for Bomba_1
        // to Bomba_3. All are kinematic, with an OtoYoket time of 5.
        Bombalar = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var bomba = Obj("Bomba_" + (i + 1), tag: "Bomba");
            Box(bomba, 1f + i);
            Add<Rigidbody>(bomba, r => r.isKinematic = true);
            Add<OtoYoket>(bomba, o => o.YoketSure = 5);
            Bombalar[i] = Engine.Prefab(bomba);
        }

        var hp = Obj("HPKutu", tag: "HPKutu");
        Box(hp, 1f);
        // Relies on KalpSesi, which is made earlier in Build.
        Add<HPKutuAL>(hp, h => { h.DusecekDamage = 25; h.KalpSesTek = KalpSesi; });
        HPKutu = Engine.Prefab(hp);

        BuildCorpses();
        Teror1 = Terrorist1("Teror1", false, false, "Odak");
        Teror1Bicak = Terrorist1("Teror1Bicak", true, false, "Odak");
        Teror1_YereYatan = Terrorist1("Teror1_YereYatan", false, false, "OdakYerde");
        TerorCanliBomba = Terrorist1("TerorCanliBomba", true, true, "Odak");
        Teror_Molotof = Terrorist2();
        BuildBosses();
    }

    /// <summary>The body mesh with three material slots (0 lower, 1 upper, 2 head) and the head script.</summary>
    static Terorist_KafaRandom Looks(GameObject root, bool atStart)
    {
        // The mesh lives on a Govde child while the head script sits on the root; callers reach
        // that child through the returned script's Parca1.
        var govde = Obj("Govde", root);
        Mesh(govde, 3);
        return Add<Terorist_KafaRandom>(root, k => { k.Parca1 = govde; k.DegisecekSlot = 2; k.BastaCheckEt = atStart; });
    }

    static void BuildCorpses()
    {
        foreach (string name in new[] { "T_1_OrtadanKesAnimLOW", "T_1_OrtadanKesAnimLOW_Silahsiz", "T_1_UsttenKesikTerorLow", "T_1_UsttenKesikTerorLow_Silahsiz",
            "T_1_KafaKopuk", "T_1_KafaKopuk_Silahsiz", "T_1_Yerde_KafaKoparLow", "T_2_OrtadanKesAnimLOW", "T_2_UsttenKesikTerorLow", "T_2_KafaKopuk" })
        {
            var ceset = Obj(name);
            Looks(ceset, false);
            // Any name containing Kafa counts as a loose head. T_1_KafaKopuk and
            // T_1_Yerde_KafaKoparLow qualify; T_1_OrtadanKesAnimLOW does not. Each corpse still
            // gets a kinematic Kafa child 1.7 up, but only the loose-head ones get KafaKaydirYoket
            // on it.
            bool kafaKopuk = name.Contains("Kafa");
            var kafa = Obj("Kafa", ceset, at: new Vector3(0, 1.7f, 0));
            Add<Rigidbody>(kafa, r => r.isKinematic = true);
            if (kafaKopuk) Add<KafaKaydirYoket>(kafa);
            // HP stores the HP box prefab, so BuildCorpses has to run after HPKutu is built.
            Add<Terorist_1_CesetYoket>(ceset, c => { c.KafaKopart = kafaKopuk; c.KafaKopacak = kafa; c.HP = HPKutu; });
            Res("Prefabler/" + name, Engine.Prefab(ceset));
        }
    }

    /// <summary>A held weapon that drops with physics and removes itself once its OtoYoket is enabled.</summary>
    static GameObject Held(string name, GameObject parent)
    {
        var held = Obj(name, parent, at: new Vector3(0.4f, 1f, 0.3f));
        Add<Rigidbody>(held, r => r.isKinematic = true);
        // Added disabled, so its countdown does not run while the weapon is held.
        Add<OtoYoket>(held, o => { o.YoketSure = 3; o.enabled = false; });
        return held;
    }

    /// <summary>The aim child: its local right (the ray's way) turned to the enemy's forward.</summary>
    static GameObject Aim(GameObject root)
    {
        var silah = Obj("Silah", root, at: new Vector3(0, 1f, 0));
        silah.transform.localRotation = Quaternion.Euler(0, -90, 0);
        return silah;
    }

    /// <summary>
    /// Used by both terrorists and bosses. It creates a trigger cube of edge 1 centered one unit
    /// up, a NavMeshAgent that stops 1.5 short, an Animator, and a focus child that is both named
    /// and tagged by odak and carries a 0.1 trigger box.
    /// </summary>
    static GameObject Enemy(string name, string tag, string odak)
    {
        var root = Obj(name, tag: tag);
        Box(root, 1f, 1f);
        Add<NavMeshAgent>(root, n => n.stoppingDistance = 1.5f);
        Add<Animator>(root);
        var focus = Obj(odak, root, odak, new Vector3(0, 1f, 0));
        Box(focus, 0.1f);
        return root;
    }

    /// <summary>
    /// The four Terrorist1 kinds differ only in silahsiz, canliBomba and the focus tag:
    /// Teror1_YereYatan uses OdakYerde, and the rest use Odak.
    /// </summary>
    static GameObject Terrorist1(string name, bool silahsiz, bool canliBomba, string odak)
    {
        var root = Enemy(name, "Terorist", odak);
        var kafa = Looks(root, true);
        Add<Terorist_KiyafetYukle>(root, k => { k.TeroristMesh = kafa.Parca1; k.Slot1_AltDegisecek = 0; k.Slot2_UstDegisecek = 1; });
        Add<TeroristID>(root, t => t.ID = 0);
        var muzzle = Obj("MuzzleYeri", root, at: new Vector3(0, 1.2f, 0.6f));
        var kontrol = Add<Terorist_1_Kontrol>(root, k =>
        {
            k.OlumPuani = 10;
            k.TeroristBen = root;
            k.Silahsiz = silahsiz;
            k.CanliBomba = canliBomba;
            // Created inactive.
            k.Unlem = Obj("Unlem", root, at: new Vector3(0, 2.2f, 0), active: false);
            k.Ak1ElAtSes = Blank("Ak1ElAtSes", true);
            k.Muzzle = Blank("Muzzle", life: 0.2f);
            k.MuzzleYeri = muzzle.transform;
            k.AK47 = Held("AK47", root);
            // bullet gets the enemy bullet prefab's Rigidbody, whereas Terrorist2 hands its bottle
            // over as a GameObject.
            k.bullet = TerorKursun.GetComponent<Rigidbody>();
            k.bulletSpeed = 10f;
            k.AtakKilicSesleri = KilicSesleri;
            k.Bomba = Obj("BombaYeri", root, at: new Vector3(0, 6f, 0));
            k.KanSpawnTrns = Obj("KanYeri", root, at: new Vector3(0, 1.4f, 0)).transform;
            k.KafaRndm = kafa;
        });
        // Values are AtesMesafesi 4, TekelAtesSuresi 0.5 and CooldownSuresi 2; Terrorist2 uses 8,
        // 1 and 3.
        Add<Terorist_1_Silah>(Aim(root), s => { s.TK = kontrol; s.AtesMesafesi = 4f; s.TekelAtesSuresi = 0.5f; s.CooldownSuresi = 2f; });
        return Engine.Prefab(root);
    }

    static GameObject Terrorist2()
    {
        var root = Enemy("Teror_Molotof", "Terorist", "Odak");
        var kafa = Looks(root, true);
        Add<Terorist_KiyafetYukle>(root, k => { k.TeroristMesh = kafa.Parca1; k.Slot1_AltDegisecek = 0; k.Slot2_UstDegisecek = 1; });
        Add<TeroristID>(root, t => t.ID = 1);
        var kontrol = Add<Terorist_2_Kontrol>(root, k =>
        {
            k.OlumPuani = 15;
            k.TeroristBen = root;
            k.MolotofSalla = Blank("MolotofSallaSes", true);
            k.Muzzle = Blank("Muzzle", life: 0.2f);
            k.MuzzleYeri = Obj("MuzzleYeri", root, at: new Vector3(0, 1.8f, 0.5f)).transform;
            k.Molotof = Held("Molotof", root);
            k.bullet = Molotof;
            k.bulletSpeed = 8f;
            k.Bomba = Obj("BombaYeri", root, at: new Vector3(0, 6f, 0));
            k.KanSpawnTrns = Obj("KanYeri", root, at: new Vector3(0, 1.4f, 0)).transform;
        });
        Add<Terorist_2_Silah>(Aim(root), s => { s.TK = kontrol; s.AtesMesafesi = 8; s.TekelAtesSuresi = 1f; s.CooldownSuresi = 3f; });
        return Engine.Prefab(root);
    }

    /// <summary>
    /// These are parallel arrays indexed by boss number minus one. All four must keep eight entries
    /// to match the loop in BuildBosses.
    /// </summary>
    static readonly string[] BossPaths = { "BOSS_1", "BOSS_2_FAKO", "BOSS_3_Tivorlu", "BOSS_4_Maymun", "BOSS_BorkinElvon", "Boss_6_Cihatci", "Boss_7_KarayilanOC", "Bos_Apollo_8" };
    static readonly float[] BossHP = { 200, 300, 300, 800, 800, 900, 1000, 1500 };
    static readonly string[] LiderTR = { "Lider Kasap", "Lider Fako", "Lider Tivorlu", "Lider Maymun", "Lider Borkin", "Lider Cihatci", "Lider Karayilan", "Lider Apollo" };
    static readonly string[] LiderEN = { "Leader Butcher", "Leader Fako", "Leader Tivorlu", "Leader Monkey", "Leader Borkin", "Leader Jihadist", "Leader Karayilan", "Leader Apollo" };

    /// <summary>Each boss: Boss_N_Kontrol on the root with its inspector values, Boss_N_Silah on the aim child.</summary>
    static void BuildBosses()
    {
        // Boss n is tagged BOSS_n. Its scripts are looked up by the names Boss_n_Kontrol and
        // Boss_n_Silah in the assembly that holds OyunMenejeri.
        for (int n = 1; n <= 8; n++)
        {
            var root = Enemy(BossPaths[n - 1], "BOSS_" + n, "Odak");
            var kontrolType = typeof(OyunMenejeri).Assembly.GetType("Boss_" + n + "_Kontrol");
            var kontrol = root.AddComponent(kontrolType);
            Set(kontrol, "LiderAdiTR", LiderTR[n - 1]);
            Set(kontrol, "LiderAdiEN", LiderEN[n - 1]);
            Set(kontrol, "DAMAGEBOSS", BossHP[n - 1]);
            // The score grows with the boss number; boss 4 gives 400.
            Set(kontrol, "OlumPuani", 100 * n);
            Set(kontrol, "TeroristBen", root);
            // The full field list is offered to each boss, and Set drops the fields that a boss
            // script lacks.
            Set(kontrol, "Ak1ElAtSes", Blank("Ak1ElAtSes", true));
            Set(kontrol, "Muzzle", Blank("Muzzle", life: 0.2f));
            Set(kontrol, "MuzzleYeri", Obj("MuzzleYeri", root, at: new Vector3(0.3f, 1.2f, 0.6f)).transform);
            Set(kontrol, "MuzzleYeriIki", Obj("MuzzleYeriIki", root, at: new Vector3(-0.3f, 1.2f, 0.6f)).transform);
            Set(kontrol, "MuzzleYeriUc", Obj("MuzzleYeriUc", root, at: new Vector3(0, 1.6f, 0.6f)).transform);
            Set(kontrol, "AK47", Held("AK47", root));
            Set(kontrol, "AK472", Held("AK472", root));
            Set(kontrol, "AK47Agiz", Held("AK47Agiz", root));
            // Boss 5 receives the MolotofBerko GameObject and the rest receive the enemy bullet's
            // Rigidbody. The object cast lets the conditional mix the two types, and Set fetches a
            // component when the field wants one.
            Set(kontrol, "bullet", n == 5 ? (object)MolotofBerko : TerorKursun.GetComponent<Rigidbody>());
            Set(kontrol, "MolotofSalla", Blank("MolotofSallaSes", true));
            Set(kontrol, "Molotof", Held("Molotof", root));
            Set(kontrol, "AtakKilicSesleri", KilicSesleri);
            Set(kontrol, "Bomba", Obj("BombaYeri", root, at: new Vector3(0, 6f, 0)));
            Set(kontrol, "KanSpawnTrns", Obj("KanYeri", root, at: new Vector3(0, 1.4f, 0)).transform);
            // Boss 3 has no Silah script: its attack is the drain of Boss_3_HPDusurucu.
            var silahType = typeof(OyunMenejeri).Assembly.GetType("Boss_" + n + "_Silah");
            // When no Silah type is found, no aim child is created.
            if (silahType != null)
            {
                var silahScript = Aim(root).AddComponent(silahType);
                Set(silahScript, "TK", kontrol);
                Set(silahScript, "TekelAtesSuresi", 1f);
                Set(silahScript, "CooldownSuresi", 2f);
                // 4 is an int; Set converts it when the field is a float.
                Set(silahScript, "AtesMesafesi", 4);
            }
            // Boss 3 also gets an HPDusurucu child with AtakAralik1 0.01 and AtakAralik2 0.03.
            if (n == 3) Add<Boss_3_HPDusurucu>(Obj("HPDusurucu", root), d => { d.AtakAralik1 = 0.01f; d.AtakAralik2 = 0.03f; });
            Res("Prefabler/BOSSLAR/" + BossPaths[n - 1], Engine.Prefab(root));
        }
    }

    /// <summary>Sets an inspector field that this boss's script has; others are skipped.</summary>
    static void Set(Component script, string field, object value)
    {
        // GetField without binding flags finds only public fields, so private ones are skipped as
        // well.
        var f = script.GetType().GetField(field);
        if (f == null) return;
        // The checks run in order. An int field takes only an int value. A float field takes
        // whatever Convert.ToSingle accepts, so both 4 and the float boss HP work. Next comes any
        // value the field type can hold. Last, a GameObject is swapped for its component of the
        // field's type. A value that matches none of these leaves the field unchanged.
        if (f.FieldType == typeof(int) && value is int) f.SetValue(script, value);
        else if (f.FieldType == typeof(float)) f.SetValue(script, Convert.ToSingle(value));
        else if (f.FieldType.IsInstanceOfType(value)) f.SetValue(script, value);
        else if (value is GameObject go && typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(script, go.GetComponent(f.FieldType));
    }
}
