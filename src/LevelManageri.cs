/*
 * Runs the wave loop for game mode 0. Start reads OyunModu from ObscuredPrefs and, for other modes
 * or a first-run tutorial, hands control to another component and disables itself. In mode 0,
 * Update releases enemies in batches sized by per-level lists indexed by GM.Level. It spawns a
 * boss on every fifth level from 5 to 40. When the spawned and dead counts on OyunMenejeri match
 * at the end of a wave, it runs a countdown (YeniWaveSaydir) and then advances the level
 * (YeniWave). OlenKurtTemp is only reset in this class, so the kill count that drives progress is
 * raised elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class LevelManageri : MonoBehaviour
{

    OyunMenejeri GM;
    public UISlider CanBossBar;
    public TweenAlpha CanBossBarAlpha;


    public Transform[] SpawnListe;
    public GameObject Teror1Bicak;
    public GameObject Teror1;
    public GameObject Teror1_YereYatan;
    public GameObject Teror_Molotof;
    public GameObject TerorCanliBomba;

    public Transform[] BossSpawnListe;
    /// <summary>
    /// All three lists are read with GM.Level as the index. Each list needs an entry for every
    /// level that is reached, or Update throws.
    /// </summary>
    public List<int> LevelSpawn = new List<int>(); //Spawn olucak kurt sayisi
    public List<int> LevelSpawnTekSefer = new List<int>(); //Spawn edicek parça sayisi
    public List<float> SpawnCoolSure = new List<float>(); //Spawnlamalar arasi cooldown süresi

    /// <summary>
    /// True while a batch is open. Update closes it when SpawnedParca reaches the batch size.
    /// </summary>
    public bool SpawnEdebilir = false;
    public int SpawnedParca = 0;
    /// <summary>
    /// Set when the TempKurtLesParcaSpawn path opens a batch. That path cannot open another batch
    /// until the current one closes.
    /// </summary>
    public bool CoolDownParca = false;
    /// <summary>
    /// Blocks spawning between single spawns and between waves. Only SpawnAktif clears it, through
    /// Invoke.
    /// </summary>
    public bool SpawnCoolDown = false;

    public GameObject NWSes; //Yeni wave sesi
    public TweenAlpha NextWaveGosterge;
    public UILabel TimerLabel;

    /// <summary>
    /// Countdown between waves. GecisTimer holds the seconds left and is shown on TimerLabel.
    /// </summary>
    public bool GecisW = false;
    float GecisTimer = 0;

    public GameObject Muzik;

    public TweenAlpha SeriMod;
    bool seriuyari = false;

    public TweenAlpha OyunBitti;

    int OyunModu;
    public BossFightSpawner BFS;

    //Yeni wave
    int WaveTmp = 0;

    /// <summary>
    /// When set, a first-run player in mode 0 skips the tutorial, and this component keeps running.
    /// </summary>
    public bool Tutorsuz;


    private void Start()
    {
        OyunModu = ObscuredPrefs.GetInt("OyunModu");
        GM = FindObjectOfType<OyunMenejeri>();
        if (ObscuredPrefs.GetInt("OyunModu") == 0)
        {
            // Mode 0 turns the tutorial off here, and the next check may turn it back on.
            GetComponent<TutorBaslat>().enabled = false;
        }
        // A first-run Turkish-language player in mode 0 gets the tutorial in place of this
        // component unless Tutorsuz is set. The boss spawner is disabled either way.
        if (ObscuredPrefs.GetInt("OyunModu") == 0 && ObscuredPrefs.GetInt("Egitim") == 0 && Localization.language == "Türkçe") {
            if (!Tutorsuz) { 
            GetComponent<TutorBaslat>().enabled = true;
            enabled = false;
            }
            BFS.enabled = false;
            
        }
        // Mode 1 hands spawning to SinirsizModSpawner. With a mode of 1 or 2 this component is
        // disabled, so Update's mode-0 check never applies to them.
        if (ObscuredPrefs.GetInt("OyunModu") == 1)
        {
            GetComponent<SinirsizModSpawner>().enabled = true;
            GetComponent<TutorBaslat>().enabled = false;
            enabled = false;
        }
        if (ObscuredPrefs.GetInt("OyunModu") == 2)
        {
            
            BFS.enabled = true;
            enabled = false;
        }
    }

    private void Update()
    {


        if (OyunModu == 0)
        {
            // The GecisTimer > 0.1 test stops the countdown once it calls YeniWave, so a timer of
            // 9 ticks down to 0 on the label and advances the level once.
            if (GecisW == true && GecisTimer > 0.1f)
            {
                GecisTimer -= Time.deltaTime;
                TimerLabel.text = "" + GecisTimer.ToString("n0");

                if (GecisTimer < 0.1f)
                {
                    YeniWave();
                    GecisW = false;
                }
            }


            // The music fades at 4 volume units per second during the countdown when WaveMuzik is
            // 0, and always on level 15. It fades back in only when WaveMuzik is 0 and the level
            // is not 15.
            if ((GecisW == true && ObscuredPrefs.GetInt("WaveMuzik") == 0) || (GM.Level == 15))
            {
                Muzik.GetComponent<AudioSource>().volume -= Time.deltaTime * 4;
            }
            else if (GecisW == false && ObscuredPrefs.GetInt("WaveMuzik") == 0 && GM.Level != 15)
            {
                Muzik.GetComponent<AudioSource>().volume += Time.deltaTime * 4;
            }


            // A boss appears once the current wave's spawned count equals its dead count. The
            // counters are reset and BossFight is set so this fires once, and return skips
            // spawning for this frame. Random.Range on ints excludes the maximum, so every
            // BossSpawnListe entry can be picked.
            if (GM.Level == 5 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {

                Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_1"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;

            }
            // Each later multiple of five up to 40 repeats the same pattern with its own prefab
            // path.
            if (GM.Level == 10 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {
                Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_2_FAKO"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;
            }

            if (GM.Level == 15 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {
                Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_3_Tivorlu"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;
            }

            if (GM.Level == 20 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {
                Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_4_Maymun"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;
            }

            if (GM.Level == 25 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {
                Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_BorkinElvon"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;
            }

            if (GM.Level == 30 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {
                Instantiate(Resources.Load("Prefabler/BOSSLAR/Boss_6_Cihatci"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;
            }

            if (GM.Level == 35 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {
                Instantiate(Resources.Load("Prefabler/BOSSLAR/Boss_7_KarayilanOC"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;
            }
            if (GM.Level == 40 && GM.SpawnedKurtTemp == GM.OlenKurtTemp && GM.BossFight == false)
            {
                Instantiate(Resources.Load("Prefabler/BOSSLAR/Bos_Apollo_8"), BossSpawnListe[UnityEngine.Random.Range(0, BossSpawnListe.Length)].position, Quaternion.identity);
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                GM.BossFight = true;
                return;
            }

            // This plays the OyunBitti tween on every frame while the level is above 40. The batch
            // logic below still runs.
            if (GM.Level > 40)
            {
                OyunBitti.PlayForward();
            }




            // Closes the batch once it has spawned LevelSpawnTekSefer enemies.
            if (SpawnedParca == LevelSpawnTekSefer[GM.Level] && SpawnEdebilir)
            {
                SpawnedParca = 0;
                CoolDownParca = false;
                SpawnEdebilir = false;
            }

            // Reopens spawning once every enemy spawned so far is dead. With LevelSpawn 10 and a
            // batch size of 4, enemies come in groups of 4, 4 and 2, each after the previous group
            // has been killed, unless the TempKurtLesParcaSpawn path opens a batch sooner.
            if (GM.SpawnedKurtTemp == GM.OlenKurtTemp && SpawnedParca != LevelSpawnTekSefer[GM.Level] && !SpawnEdebilir)
            {
                Debug.Log("EsitOlum");
                SpawnEdebilir = true;
            }
            if (!CoolDownParca && !SpawnEdebilir && GM.TempKurtLesParcaSpawn == LevelSpawnTekSefer[GM.Level])
            {
                GM.TempKurtLesParcaSpawn = 0;
                SpawnEdebilir = true;
                CoolDownParca = true;

            }
            // Spawns one enemy per cooldown while the wave is below its LevelSpawn total.
            // SpawnKurt sets SpawnCoolDown, which also blocks the wave-end check below in the same
            // frame.
            if (!GM.BossFight && !SpawnCoolDown && SpawnEdebilir && GM.SpawnedKurtTemp < LevelSpawn[GM.Level])
            {
                SpawnKurt();
            }
            // Because the spawn above sets SpawnCoolDown, this fires in practice after the wave
            // total is reached and all enemies are dead. SpawnCoolDown then stays true until
            // YeniWave's Invoke of SpawnAktif.
            if (!GM.BossFight && !SpawnCoolDown && SpawnEdebilir && GM.OlenKurtTemp >= GM.SpawnedKurtTemp)
            {
                GM.OlenKurtTemp = 0;
                GM.SpawnedKurtTemp = 0;
                YeniWaveSaydir();
                SpawnCoolDown = true;

            }
        }
    }

    public void YeniWaveSaydir()
    {
        // The countdown lasts the batch size plus 5 seconds, so a batch size of 4 gives 9 seconds.
        GecisTimer = LevelSpawnTekSefer[GM.Level] + 5;
        GecisW = true;
        NextWaveGosterge.PlayForward();

        //Ses
        if (ObscuredPrefs.GetInt("WaveMuzik") == 0)
        {
            Instantiate(NWSes);
        }
        // Shows a Unity Ads advertisement, if one is ready, on every fourth countdown. The counter
        // resets whether or not an ad was shown.
        WaveTmp++;
        if (WaveTmp >= 4)
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            { UnityEngine.Advertisements.Advertisement.Show(); }
            WaveTmp = 0;
            
        }
    }

    public void YeniWave()
    {
        // The lists are then read at the new level, so each one needs that index.
        GM.Level++;

        ObscuredPrefs.SetInt("Wave", GM.Level);
        // Store points grow with the level, so reaching level 6 adds 30.
        GM.OlenKurtMagazaPoint += GM.Level * 5;
        Invoke("SpawnAktif", SpawnCoolSure[GM.Level]);
        NextWaveGosterge.PlayReverse();
        GM.Kaydet();

    }

    /// <summary>
    /// Does nothing once GM.OyunBitti is set. In that case no cooldown starts either.
    /// </summary>
    public void SpawnKurt()
    {
        if (GM.OyunBitti == false)
        {
            // Random.Range on ints excludes 4, so the roll is 0 to 3. Each roll picks a prefab by
            // level range, and uncovered ranges fall back to DuzSpawn. For example, roll 2 at
            // level 18 gives Teror_Molotof, and roll 3 at level 22 gives TerorCanliBomba.
            int SpawnSansi = UnityEngine.Random.Range(0, 4);
            if (SpawnSansi == 0)
            {
                if (GM.Level > 5)
                {
                    Instantiate(Teror1, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
                else if (GM.Level < 5)
                {
                    Instantiate(Teror1Bicak, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
            }

            if (SpawnSansi == 1)
            {
                if (GM.Level < 5) 
                {
                Instantiate(Teror1Bicak, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
                else if (GM.Level > 10)
                { 
                Instantiate(Teror1_YereYatan, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
                else
                {
                    DuzSpawn();
                }
        }

            if (SpawnSansi == 2)
            {
                if (GM.Level < 5)
                {
                    Instantiate(Teror1Bicak, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
                else if (GM.Level > 15) {
                Instantiate(Teror_Molotof, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
                else
                {
                    DuzSpawn();
                }
            }

            // Levels 16 to 19 give Teror1 and levels above 20 give the bomber. Every other level,
            // including 20, goes to DuzSpawn.
            if (SpawnSansi >= 3)
            {
                if (GM.Level > 15 && GM.Level < 20)
                {
                    Instantiate(Teror1, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
                else if (GM.Level > 20)
                {
                Instantiate(TerorCanliBomba, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }
                else
                {
                    DuzSpawn();
                }
            }
            // SpawnedKurtTemp is compared with OlenKurtTemp for the wave and boss checks.
            // SpawnedParca counts the current batch.
            GM.SpawnedKurt++;
            GM.SpawnedKurtTemp++;
            SpawnedParca++;
            SpawnCoolDown = true;
            Invoke("SpawnAktif", SpawnCoolSure[GM.Level]);
        }
    }

    void DuzSpawn()
    {
        if (GM.Level > 5)
        {
            Instantiate(Teror1, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
        }
        else if (GM.Level < 5)
        {
            Instantiate(Teror1Bicak, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Called only through Invoke by name, so renaming it silently stops all spawning.
    /// </summary>
    void SpawnAktif(){
        SpawnCoolDown = false;
    }
    
}
