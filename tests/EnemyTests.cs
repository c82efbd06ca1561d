/*
 * Single enemies are placed in the Oyun scene and time is stepped in 0.02 s frames to check how
 * each kind moves, attacks, dies and is cleaned up. Oyun loads the scene at a story wave, or in
 * boss league with no boss so that only placed enemies exist. Seen counts new objects of one name
 * over a span of time, and Slot reads a material name from an enemy's head part to check its
 * looks. Deaths are caused by sending the death messages by name. The checks cover the remains
 * left at the same spot, the OyunMenejeri kill and score counters, and the later sinking and
 * removal of corpses, fires and dropped props.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Terrorists 1 and 2, molotov fire, enemy looks and remains.</summary>
public class EnemyTests : Harness
{
    /// <summary>The Oyun scene in story mode at the given wave, or (wave 0) a boss-league fight with no boss chosen: no spawns, level 1.</summary>
    OyunMenejeri Oyun(int wave = 0)
    {
        Start("Intro");
        Localization.language = "English";
        // Wave 0 writes OyunModu 2 with no boss number, so the fight has no boss. A positive wave
        // sets story progress instead.
        if (wave > 0) ObscuredPrefs.SetInt("Wave", wave);
        else ObscuredPrefs.SetInt("OyunModu", 2);
        Engine.LoadScene("Oyun");
        Run("wait 0.02");
        return Get<OyunMenejeri>("GM");
    }

    /// <summary>New objects of that name seen over the given seconds.</summary>
    static int Seen(string name, float seconds)
    {
        // Objects already present are left out of the count. The set holds each object once, even
        // when it lives through many frames.
        var before = Engine.Objects.Where(g => g.name == name).ToList();
        var seen = new HashSet<GameObject>();
        // The frame count is seconds / 0.02 rounded, so 1.5 s gives 75 frames. Rounding keeps a
        // quotient like 74.999 from losing a frame.
        for (int i = 0; i < (int)System.Math.Round(seconds / 0.02f); i++)
        {
            Run("wait 0.02");
            seen.UnionWith(Engine.Objects.Where(g => g.name == name));
        }
        return seen.Count(g => !before.Contains(g));
    }

    static string Slot(GameObject enemy, int slot)
    {
        return enemy.GetComponent<Terorist_KafaRandom>().Parca1.GetComponent<Renderer>().materials[slot].name;
    }

    [Fact]
    public void GunmanChasesTheBodyFiresAfterAimingCoolsDownAndDies()
    {
        var gm = Oyun();
        // Placed at z 8, the gunman walks toward the player and is at z 6 to 6.5 after 0.5 s.
        var enemy = Place(Prefabs.Teror1, 8);
        Run("wait 0.5");
        Assert.InRange(enemy.transform.position.z, 6f, 6.5f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Yuru"));

        // Exactly one shot appears in the next 1.5 s, moving along negative z faster than 9.
        Assert.Equal(1, Seen("TerorKursun(Clone)", 1.5f));
        Assert.True(Find("TerorKursun(Clone)").GetComponent<Rigidbody>().velocity.z < -9f);
        // The shot reaching Body leaves a blood effect. No new shot comes for 1.3 s and one comes
        // in the 1.5 s after, so the gap between shots is the cool-down. By then the gunman has
        // closed in to z 1.5.
        Run("send TerorKursun(Clone) OnTriggerStay Body");
        Assert.NotNull(GameObject.Find("KanFx(Clone)"));
        Assert.Equal(0, Seen("TerorKursun(Clone)", 1.3f));
        Assert.Equal(1, Seen("TerorKursun(Clone)", 1.5f));
        Assert.Equal(1.5f, enemy.transform.position.z, 1);

        // Geber3 leaves the cut-head remains and drops the AK47 free of its parent.
        Run("send Teror1(Clone) Geber3", "wait 0.02");
        Assert.True(enemy == null);
        Assert.NotNull(GameObject.Find("T_1_KafaKopuk(Clone)"));
        Assert.Equal(1, (int)gm.OlenKurt);
        Assert.Equal(1, (int)gm.OlenKurtMagazaPoint);
        Assert.Equal(5, (int)gm.Puan);
        // One kill at level 1 pays 1 kill, 1 shop point, score 5 and ulti 0.02. The dropped gun is
        // gone about 3 s later.
        Assert.Equal(0.02f, (float)gm.UltiPuani, 4);
        var ak47 = Find("AK47");
        Assert.Null(ak47.transform.parent);
        Run("wait 3.1");
        Assert.True(ak47 == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void KnifeManSlashesForTenToFifteenOncePerCoolDown()
    {
        Oyun();
        var enemy = Place(Prefabs.Teror1Bicak, 3);
        var mahluk = Get<MahlukAnaKontrol>("Mahluk");
        Run("wait 0.5");
        // No damage lands in the first 0.5 s.
        Assert.Equal(0f, (float)mahluk.DAMAGE);
        Run("wait 1");
        Assert.True(enemy.GetComponent<Animator>().GetBool("Ates"));
        // By 1.5 s one slash has landed for 10 to 15. The next 0.9 s adds nothing, and no bullet
        // is ever fired.
        Assert.InRange((float)mahluk.DAMAGE, 10f, 15f);
        float one = (float)mahluk.DAMAGE;
        Run("wait 0.9");
        Assert.Equal(one, (float)mahluk.DAMAGE);
        Assert.Null(GameObject.Find("TerorKursun(Clone)"));
    }

    [Fact]
    public void SuicideBomberPlantsOnceThenBlowsUpOnThePlayer()
    {
        var gm = Oyun();
        var bomber = Place(Prefabs.TerorCanliBomba, 3);
        var mahluk = Get<MahlukAnaKontrol>("Mahluk");
        Run("wait 0.9");
        // The warning shows by 0.9 s, and the bomber is still alive at 2.5 s.
        Assert.True(bomber.GetComponent<Terorist_1_Kontrol>().Unlem.activeSelf);
        Run("wait 1.6");
        Assert.False(bomber == null);
        // The bomber gets up to 125 more frames (2.5 s) to blow itself up.
        for (int i = 0; i < 125 && bomber != null; i++) Run("wait 0.02");
        Assert.True(bomber == null);
        Assert.Equal(1, (int)gm.OlenKurt);
        Run("wait 0.02");
        // The explosion hurts only when its trigger touches the player. It then takes 15 and
        // removes itself, so it hits once.
        Assert.Equal(0f, (float)mahluk.DAMAGE);
        Run("send _PatlamaCanli(Clone) OnTriggerStay Mahluk", "wait 0.02");
        Assert.Equal(15f, (float)mahluk.DAMAGE);
        Assert.Null(GameObject.Find("_PatlamaCanli(Clone)"));
    }

    [Theory]
    [InlineData("Teror1", "Geber", "T_1_OrtadanKesAnimLOW(Clone)", 10, 0.02f)]
    [InlineData("Teror1Bicak", "Geber", "T_1_OrtadanKesAnimLOW_Silahsiz(Clone)", 10, 0.02f)]
    [InlineData("Teror1", "Geber2", "T_1_UsttenKesikTerorLow(Clone)", 30, 0.02f)]
    [InlineData("Teror1Bicak", "Geber3", "T_1_KafaKopuk_Silahsiz(Clone)", 60, 0.04f)]
    [InlineData("Teror1_YereYatan", "Geber4", "T_1_Yerde_KafaKoparLow(Clone)", 10, 0.03f)]
    [InlineData("Teror1Bicak", "Geber4", null, 10, 0.03f)]
    [InlineData("Teror1", "Geber5", "_PatlamaFX(Clone)", 10, 0.02f)]
    [InlineData("Teror1", "Geber6", "T_1_KafaKopuk(Clone)", 60, 0.04f)]
    [InlineData("Teror1", "Geber7", "_SawedOffPatlama(Clone)", 60, 0.04f)]
    [InlineData("TerorCanliBomba", "Geber8", "_PatlamaCanli(Clone)", 60, 0.04f)]
    [InlineData("Teror_Molotof", "Geber2", "T_2_UsttenKesikTerorLow(Clone)", 35, 0.02f)]
    [InlineData("Teror_Molotof", "Geber6", "T_2_KafaKopuk(Clone)", 65, 0.04f)]
    public void EachDeathLeavesItsRemainsAndPaysItsScore(string kind, string death, string remains, int puan, float ulti)
    {
        // At wave 7 a plain kill pays score 10 and ulti 0.02, as in the level table below. Heavier
        // deaths pay more, such as 60 and 0.04.
        var gm = Oyun(7);
        // The prefab is fetched by reflection from the Prefabs field named by kind.
        var enemy = Place((GameObject)typeof(Prefabs).GetField(kind).GetValue(null), 8);
        Run("wait 0.02");
        // The kill count is read just before this death, so only this death is counted.
        int kills = gm.OlenKurt;
        var at = enemy.transform.position;
        enemy.SendMessage(death);
        Run("wait 0.02");
        Assert.True(enemy == null);
        Assert.Equal(kills + 1, (int)gm.OlenKurt);
        Assert.Equal(puan, (int)gm.Puan);
        Assert.Equal(ulti, (float)gm.UltiPuani, 4);
        // Remains must sit exactly where the enemy stood. The knife man's Geber4 leaves no object
        // whose name starts with T_.
        if (remains != null) Assert.True(at == Find(remains).transform.position);
        else Assert.DoesNotContain(Engine.Objects, g => g.name.StartsWith("T_"));
    }

    [Theory]
    [InlineData(1, 1, 5, 0.01f)]
    [InlineData(5, 2, 10, 0.02f)]
    [InlineData(12, 3, 10, 0.02f)]
    [InlineData(31, 8, 10, 0.02f)]
    public void KillsPayShopPointsAndScoreByLevel(int wave, int shop, int puan, float ulti)
    {
        // Shop points per kill rise with the level, while score and ulti rise only once. Wave 1
        // pays 1, 5 and 0.01; wave 31 pays 8, 10 and 0.02.
        var gm = Oyun(wave);
        var enemy = Place(Prefabs.Teror1, 8);
        Run("wait 0.02");
        int points = gm.OlenKurtMagazaPoint;
        enemy.SendMessage("Geber");
        // The counters are read right after SendMessage with no frame between, so they change
        // during the death call itself.
        Assert.Equal(points + shop, (int)gm.OlenKurtMagazaPoint);
        Assert.Equal(puan, (int)gm.Puan);
        Assert.Equal(ulti, (float)gm.UltiPuani, 4);
    }

    [Fact]
    public void TutorialKillsCountForTheTutorialOnly()
    {
        Start("Intro");
        Localization.language = "Türkçe";
        Engine.LoadScene("Oyun");
        // With no saved progress, Tut_1_Bitti is sent to GM at 3.5 s, and a second later
        // Tut_1_Teror exists.
        Run("wait 3.5", "send GM Tut_1_Bitti", "wait 1");
        var gm = Get<OyunMenejeri>("GM");
        Run("send Tut_1_Teror Geber", "wait 0.02");
        // A tutorial kill raises TutorOlen only and leaves the normal kill and shop counters at
        // zero, though it still leaves remains.
        Assert.Equal(1, gm.TutorOlen);
        Assert.Equal(0, (int)gm.OlenKurt);
        Assert.Equal(0, (int)gm.OlenKurtMagazaPoint);
        Assert.NotNull(GameObject.Find("T_1_OrtadanKesAnimLOW_Silahsiz(Clone)"));
    }

    [Fact]
    public void MolotovManThrowsAndItsFireBurnsThePlayerThenSinksAndGoes()
    {
        Oyun();
        var enemy = Place(Prefabs.Teror_Molotof, 12);
        var held = enemy.GetComponent<Terorist_2_Kontrol>().Molotof;
        var mahluk = Get<MahlukAnaKontrol>("Mahluk");
        Run("wait 2");
        // Nothing is thrown in the first 2 s. The loop then waits until the first throw or until
        // time reaches 3 s.
        Assert.Null(GameObject.Find("MolotofMermi(Clone)"));
        while (GameObject.Find("MolotofMermi(Clone)") == null && Time.time < 3) Run("wait 0.02");
        Assert.True(enemy.GetComponent<Animator>().GetBool("Ates"));
        Assert.True(Find("MolotofMermi(Clone)").GetComponent<Rigidbody>().velocity.z < -7f);
        // The held bottle hides when thrown and shows again 0.22 s later.
        Assert.False(held.activeSelf);
        Run("wait 0.22");
        Assert.True(held.activeSelf);

        // Hitting Yer removes the projectile and leaves a fire.
        Run("send MolotofMermi(Clone) OnCollisionEnter Yer", "wait 0.02");
        Assert.Null(GameObject.Find("MolotofMermi(Clone)"));
        var fire = Find("Ates(Clone)");
        Run("send Mahluk OnTriggerStay Ates(Clone)", "wait 1");
        Assert.True(mahluk.Yaniyor);
        // Standing in the fire for 1 s burns the player for about 4. After leaving it, the burning
        // stops and the damage stays at 4.
        Assert.Equal(4f, (float)mahluk.DAMAGE, 1);
        Run("send Mahluk OnTriggerExit Ates(Clone)", "wait 1");
        Assert.False(mahluk.Yaniyor);
        Assert.Equal(4f, (float)mahluk.DAMAGE, 1);

        // The fire stays put for 2.9 s, is more than 3 units lower by 3.9 s and is gone by 6.1 s.
        float y = fire.transform.position.y;
        Run("wait 2.9");
        Assert.Equal(y, fire.transform.position.y);
        Run("wait 1");
        Assert.True(fire.transform.position.y < y - 3f);
        Run("wait 2.2");
        Assert.True(fire == null);
    }

    [Fact]
    public void MolotovManThrowsOnlyAtAPlayerOverOneUnitAway()
    {
        Oyun();
        var mahluk = Find("Mahluk");
        // Raised to y 0.5 the player draws no throw for 2 s. Lowered back to the origin, a throw
        // starts within 1.4 s.
        mahluk.transform.position = new Vector3(0, 0.5f, 0);
        var enemy = Place(Prefabs.Teror_Molotof, 0.7f);
        Run("wait 2");
        Assert.False(enemy.GetComponent<Animator>().GetBool("Ates"));
        mahluk.transform.position = Vector3.zero;
        Run("wait 1.4");
        Assert.True(enemy.GetComponent<Animator>().GetBool("Ates"));
    }

    [Fact]
    public void OnlyTheGroundLightsAMolotovAndBerkosAlsoThePlayer()
    {
        Oyun();
        Place(Prefabs.Molotof, 5);
        Place(Prefabs.MolotofBerko, 6);
        // A plain molotov hitting the player lights nothing. Berko's lights a fire at its own z of
        // 6.
        Run("send MolotofMermi(Clone) OnCollisionEnter Mahluk", "wait 0.02");
        Assert.Null(GameObject.Find("Ates(Clone)"));
        Run("send MolotofBerko(Clone) OnCollisionEnter Mahluk", "wait 0.02");
        Assert.Equal(6f, Find("Ates(Clone)").transform.position.z, 1);
        Run("send MolotofMermi(Clone) OnCollisionEnter Yer", "wait 0.02");
        // The plain molotov hitting Yer adds a second fire.
        Assert.Equal(2, Engine.Objects.Count(g => g.name == "Ates(Clone)"));
    }

    [Fact]
    public void CorpseKeepsTheHeadThenSinksAndGoesWhileTheCutHeadFliesOff()
    {
        Oyun();
        var enemy = Place(Prefabs.Teror1, 8);
        Run("wait 0.02");
        int kafa = enemy.GetComponent<Terorist_KafaRandom>().KafaTuru;
        // KafaTuru 0 takes the open head material and any other value takes the closed one.
        string head = kafa == 0 ? "Terorist_1KafaAcik" : "Terorist_1KafaKapali";
        Assert.Equal(head, Slot(enemy, 2));

        enemy.SendMessage("Geber6");
        Run("wait 0.02");
        var ceset = Find("T_1_KafaKopuk(Clone)");
        Assert.Equal(kafa, ceset.GetComponent<Terorist_KafaRandom>().KafaTuru);
        // The corpse gets the same head kind and material as the enemy it replaced.
        Assert.Equal(head, Slot(ceset, 2));
        var cut = ceset.GetComponent<Terorist_1_CesetYoket>().KafaKopacak;
        // The cut head leaves the corpse and falls as a non-kinematic body at once.
        Assert.Null(cut.transform.parent);
        Assert.False(cut.GetComponent<Rigidbody>().isKinematic);

        // The corpse stays at y 0 until 4.9 s and is sinking by 5.4 s, when the head turns
        // kinematic. The corpse is gone by 7.3 s and the head by 8.3 s.
        Run("wait 4.9");
        Assert.Equal(0f, ceset.transform.position.y);
        Run("wait 0.5");
        Assert.True(ceset.transform.position.y < 0);
        Assert.True(cut.GetComponent<Rigidbody>().isKinematic);
        Run("wait 1.9");
        Assert.True(ceset == null);
        Assert.False(cut == null);
        Run("wait 1");
        Assert.True(cut == null);
    }

    [Fact]
    public void WholeCorpseSinksAfterThreeSecondsAndOneInSevenDropsAnHPBox()
    {
        Oyun();
        var enemies = Enumerable.Range(0, 14).Select(i => Place(Prefabs.Teror1, 4 + i)).ToList();
        Run("wait 0.02");
        // The seed is set after the setup frame, so the drop draws repeat from run to run. The
        // range of 1 to 6 boxes allows for one in seven of 14, about 2.
        Random.seed = 7;
        foreach (var enemy in enemies) enemy.SendMessage("Geber");
        Run("wait 0.02");
        var cesetler = Engine.Objects.Where(g => g.name == "T_1_OrtadanKesAnimLOW(Clone)").ToList();
        Assert.Equal(14, cesetler.Count);
        Assert.Null(GameObject.Find("HPKutu(Clone)"));
        Run("wait 2.1");
        var boxes = Engine.Objects.Where(g => g.name == "HPKutu(Clone)").ToList();
        Assert.InRange(boxes.Count, 1, 6);
        // Each box sits one unit above some corpse.
        Assert.All(boxes, b => Assert.Contains(cesetler, c => Vector3.Distance(c.transform.position + Vector3.up, b.transform.position) < 0.01f));
        Run("wait 1.1");
        // Corpses are below ground by 3.2 s and gone by 5.4 s.
        Assert.All(cesetler, c => Assert.True(c.transform.position.y < 0));
        Run("wait 2.2");
        Assert.All(cesetler, c => Assert.True(c == null));
    }

    [Theory]
    [InlineData(14, "GovdeMat0", "GovdeMat1")]
    [InlineData(20, "Kiyafet1Terorist_2_KirmiziAlt", "Kiyafet1Terorist_2_KirmiziUst")]
    [InlineData(21, "Kiyafet1Terorist_3_KirmiziAlt", "Kiyafet1Terorist_3_KirmiziUst")]
    [InlineData(31, "Kiyafet1Terorist_4_YesilAlt", "Kiyafet1Terorist_4_YesilUst")]
    public void OutfitsFollowTheLevel(int wave, string lower, string upper)
    {
        Oyun(wave);
        var enemy = Place(Prefabs.Teror_Molotof, 8);
        Run("wait 0.02");
        // Material slots 0 and 1 hold the lower and upper outfit. The outfit changes between waves
        // 14 and 20, 20 and 21, and 21 and 31.
        Assert.Equal(lower, Slot(enemy, 0));
        Assert.Equal(upper, Slot(enemy, 1));
    }
}
