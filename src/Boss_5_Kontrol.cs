/*
 * Runs one boss enemy. It chases the player on the navmesh, drives the shared boss health bar and
 * name label, takes damage from sword, bullet and bomb trigger hits, and throws projectiles when
 * its weapon component asks. Health lives in DAMAGEBOSS, and within this class it only decreases;
 * Update reads it each frame to scale the bar and, the first time it drops below 1, reports the
 * kill to the game manager, adds score, spawns the explosion and destroys TeroristBen. Attacks
 * start from AtesKeles1El, called by Boss_5_Silah, and continue through timed Invoke calls
 * addressed by method name, so renaming those methods breaks the chain. Start must run before
 * Update, since it fetches the manager, player and UI objects by type and tag.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Boss_5_Kontrol : MonoBehaviour
{
    #region Variables
    public string LiderAdiTR;
    public string LiderAdiEN;
    /// <summary>
    /// Set once the death branch has run, so the kill is reported and scored only once.
    /// </summary>
    public bool Ulduruldu;
    /// <summary>
    /// Remaining health, not damage taken: hits subtract from it, and a starting value of 800 shows
    /// a full bar.
    /// </summary>
    public float DAMAGEBOSS;
    public int OlumPuani;
    UISlider CanBar;
    TweenAlpha CanBarAlpha;
    UILabel LiderYazisi;
    public GameObject TeroristBen;
    MahlukAnaKontrol Mhlk;
    public GameObject MolotofSalla;
    public GameObject Molotof;
    public GameObject Ak1ElAtSes;
    public GameObject Muzzle;
    public Transform MuzzleYeri;
    NavMeshAgent nav;
    Transform player;
    OyunMenejeri GM;
    public GameObject AK47;
    public List<GameObject> AtakKilicSesleri = new List<GameObject>();
    public GameObject bullet;
    public float bulletSpeed = 10f;
    public GameObject Bomba;
    /// <summary>
    /// Keeps the ultimate bomb to a single spawn per boss instance.
    /// </summary>
    bool Bombaladi;
    public Transform KanSpawnTrns;
    #endregion

    void Start()
    {
        Mhlk = FindObjectOfType<MahlukAnaKontrol>();
        nav = GetComponent<NavMeshAgent>();
        GM = FindObjectOfType<OyunMenejeri>();
        player = GameObject.FindGameObjectWithTag("Body").transform;

        // The object tagged BOSSHEALTH must carry both a UISlider and a TweenAlpha; playing the
        // tween forward shows the bar, and PlayReverse on death hides it again.
        CanBar = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<UISlider>();
        LiderYazisi = GameObject.FindGameObjectWithTag("LiderYazi").GetComponent<UILabel>();
        CanBarAlpha = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<TweenAlpha>();
        CanBarAlpha.PlayForward();


        // Only these two exact language strings set the label; any other language leaves its
        // current text.
        if(Localization.language == "Türkçe")
        {
            LiderYazisi.text = ""+LiderAdiTR;
        } else if(Localization.language == "English")
        {
            LiderYazisi.text = "" + LiderAdiEN;
        }
    }

    void Update()
    {
        // Example: 600 health gives 600 / 800 = 0.75; values above 800 or below 0 are not clamped
        // here.
        CanBar.value = DAMAGEBOSS / 800;

        // The check is below 1 rather than at 0, so a fractional remainder such as 0.5 already
        // counts as dead.
        if (DAMAGEBOSS < 1 && Ulduruldu == false)
        {
            nav.enabled = false;
            GetComponent<Animator>().SetBool("Yuru", false);
            GM.BossOlduruldu_5();
            GM.Puan += OlumPuani;
            Ulduruldu = true;
            GameObject Patla = Instantiate(Resources.Load("Prefabler/BOSSLAR/BossPatla")) as GameObject;
            Patla.transform.position = this.gameObject.transform.position;

            Instantiate(Resources.Load("Sesler/BOSS/_BossPatlaSes"));

            CanBarAlpha.PlayReverse();
            Destroy(TeroristBen);
        }

        // LookAt tilts toward the player's height; resetting pitch and roll keeps only the yaw, so
        // the boss stays upright.
        transform.LookAt(player);
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
        nav.enabled = true;
        nav.SetDestination(player.position);

        // The 0.1 threshold keeps the walk animation off while the agent is stopped or only
        // drifting.
        if (nav.velocity.magnitude > 0.1f)
        {
            GetComponent<Animator>().SetBool("Yuru", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Yuru", false);
        }


        // While the manager's ultimate flag is on, one bomb prefab chosen by the current bomb
        // level is spawned at the Bomba marker; BombaLevel must be a valid index into BombaGM.
        if (GM.UltiAktif16 == true && Bombaladi == false)
        {
            Instantiate(GM.BombaGM[GM.BombaLevel], Bomba.transform.position, Bomba.transform.rotation);
            Bombaladi = true;
        }
    }
    /// <summary>
    /// Starts the throw animation and schedules the projectile release 0.2 s later.
    /// </summary>
    void Atesle()
    {
        GetComponent<Animator>().SetTrigger("Ates");
        Invoke("SallaMolotof", 0.2f);
    }

    /// <summary>
    /// Hides the held molotov, launches a copy of the bullet prefab from MuzzleYeri at bulletSpeed
    /// along the boss's facing, and restores the held one after another 0.2 s; the prefab needs a
    /// Rigidbody, made non-kinematic here so the velocity takes effect.
    /// </summary>
    void SallaMolotof()
    {
        Molotof.SetActive(false);
        GameObject b = (GameObject)Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
        b.GetComponent<Rigidbody>().isKinematic = false;
        b.GetComponent<Rigidbody>().velocity = transform.forward * bulletSpeed;
        Invoke("SalladiMolotof", 0.2f);
    }

    void SalladiMolotof()
    {
        Molotof.SetActive(true);
    }

    void SmoothLook(Vector3 newDirection)
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(newDirection), Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        // Sword hits scale with the player's attack type AtakTuru and weapon SilahTuru: type 1
        // deals 5, 6 or 7 for weapons 0, 1, 2, while types 2 and 3 deal 7, 8 or 9; any other
        // weapon value deals nothing but still plays the hit effects.
        if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 1)
        {
            Debug.Log("DMG 5");
            if (GM.SilahTuru == 0)
            {
                DAMAGEBOSS -= 5;
            }
            else if (GM.SilahTuru == 1)
            {
                DAMAGEBOSS -= 6;
            }
            else if (GM.SilahTuru == 2)
            {
                DAMAGEBOSS -= 7;
            }
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }


        if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 2)
        {
            Debug.Log("DMG 5");
            if (GM.SilahTuru == 0)
            {
                DAMAGEBOSS -= 7;
            }
            else if (GM.SilahTuru == 1)
            {
                DAMAGEBOSS -= 8;
            }
            else if (GM.SilahTuru == 2)
            {
                DAMAGEBOSS -= 9;
            }
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }

        if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 3)
        {
            Debug.Log("DMG 5");
            if (GM.SilahTuru == 0)
            {
                DAMAGEBOSS -= 7;
            }
            else if (GM.SilahTuru == 1)
            {
                DAMAGEBOSS -= 8;
            }
            else if (GM.SilahTuru == 2)
            {
                DAMAGEBOSS -= 9;
            }
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }

        // Bullet hits use fixed damage per tag, 8, 12 or 16, regardless of weapon.
        if (other.gameObject.tag == "Kursun_Tekli")
        {
            Debug.Log("DMG 8");
            DAMAGEBOSS -= 8;
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }

        if (other.gameObject.tag == "Kursun_Sawed")
        {
            Debug.Log("DMG 12");
            DAMAGEBOSS -= 12;
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }

        if (other.gameObject.tag == "Kursun_G3")
        {
            Debug.Log("DMG 16");
            DAMAGEBOSS -= 16;
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }

        // Bomb damage depends on which purchase flags Urun105 to Urun107 are set: 105 alone gives
        // 60, 105 and 106 give 75, all three give 200; any other combination deals nothing but
        // still plays the explosion.
        if (other.gameObject.tag == "Bomba")
        {
            if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 0 && ObscuredPrefs.GetInt("Urun107") == 0)
            {
                DAMAGEBOSS -= 60;
            }
            if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 && ObscuredPrefs.GetInt("Urun107") == 0)
            {
                DAMAGEBOSS -= 75;
                Debug.Log("Level1");
            }
            if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 && ObscuredPrefs.GetInt("Urun107") == 1)
            {
                DAMAGEBOSS -= 200;
            }



            GameObject Patla = Instantiate(Resources.Load("Prefabler/_PatlamaFX")) as GameObject;
            Patla.transform.position = this.TeroristBen.transform.position;
            Patla.transform.rotation = this.TeroristBen.transform.rotation;

            GameObject Pat = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
            Pat.transform.position = this.TeroristBen.transform.position;
            // Retagging stops the same bomb from matching again during the 0.3 s before it is
            // destroyed.
            other.gameObject.tag = "Untagged";
            Destroy(other.gameObject, 0.3f);
        }
    }


    /// <summary>
    /// Spawns the blood effect at KanSpawnTrns for every sword or bullet hit.
    /// </summary>
    void KanFiskirsin()
    {
        GameObject KanFisk = Instantiate(Resources.Load("Prefabler/BOSSLAR/KanFiskir_1")) as GameObject;
        KanFisk.transform.position = KanSpawnTrns.position;
        KanFisk.transform.rotation = KanSpawnTrns.rotation;
    }

    void OnTriggerStay(Collider other)
    {
    }

    /// <summary>
    /// Does nothing once the game is over; otherwise it starts the throw through MzzleSes after a
    /// random 0.1 to 0.25 s delay.
    /// </summary>
    public void AtesKeles1El()
    {
        if (GM.OyunBitti == false)
        {
            Invoke("MzzleSes", Random.Range(0.1f, 0.25f));
            
        }
    }

    /// <summary>
    /// Triggers the same Ates animation and applies melee damage to the player 0.3 s later through
    /// DmgSesKlc.
    /// </summary>
    public void PalaylaDal()
    {
        GetComponent<Animator>().SetTrigger("Ates");
        Invoke("DmgSesKlc", 0.3f);
    }


    /// <summary>
    /// Plays one attack sound picked at random; the list needs at least one entry, since
    /// Random.Range(0, 0) returns 0.
    /// </summary>
    public void PalaSes()
    {
        int selected = Random.Range(0, AtakKilicSesleri.Count);
        GameObject.Instantiate<GameObject>(AtakKilicSesleri[selected]);
    }

    public void DmgSesKlc()
    {

        // The integer overload of Random.Range excludes its maximum, so this adds 6 or 7 to the
        // player's damage counter.
        Mhlk.DAMAGE += Random.Range(6, 8);
        Mhlk.OynatBossKes();
        Mhlk.OynatDamage();
    }

    /// <summary>
    /// Starts the throw and spawns the MolotofSalla object alongside it.
    /// </summary>
    public void MzzleSes()
    {
        Atesle();
        Instantiate(MolotofSalla);
    }
}
