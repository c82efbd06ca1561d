/*
 * Controls the third boss: each frame it turns toward and paths to the Body-tagged object, fills
 * the BOSSHEALTH bar from health on a 300 scale, and loses health in OnTriggerEnter by the tag of
 * the touching collider. When health first drops under 1, it calls BossOlduruldu_3, adds OlumPuani
 * to Puan, plays the explosion and removes TeroristBen. Boss_3_HPDusurucu reads DAMAGEBOSS and
 * stops once it is 1 or less. Shots come in through AtesKeles1El, and after a random delay
 * MzzleSes spawns the bullet, the sound and a parented muzzle flash.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Boss_3_Kontrol : MonoBehaviour
{

    public string LiderAdiTR;
    public string LiderAdiEN;
    public bool Ulduruldu;
    /// <summary>
    /// Health rather than damage, and Boss_3_HPDusurucu keeps working only while this stays above
    /// 1.
    /// </summary>
    public float DAMAGEBOSS;
    public int OlumPuani;
    private UISlider CanBar;
    private TweenAlpha CanBarAlpha;
    private UILabel LiderYazisi;
    public GameObject TeroristBen;
    private MahlukAnaKontrol Mhlk;
    public GameObject Ak1ElAtSes;
    public GameObject Muzzle;
    public Transform MuzzleYeri;
    private NavMeshAgent nav;
    private Transform player;
    private OyunMenejeri GM;

    public GameObject AK47;
    public Rigidbody bullet;
    public GameObject Bomba;
    /// <summary>
    /// One-shot latch for the bomb spawned when UltiAktif16 turns on.
    /// </summary>
    private bool Bombaladi;

    public Transform KanSpawnTrns;

    public float bulletSpeed = 10f;

    void Start()
    {
        Mhlk = FindObjectOfType<MahlukAnaKontrol>();
        nav = GetComponent<NavMeshAgent>();
        GM = FindObjectOfType<OyunMenejeri>();
        // The player is whatever carries the Body tag, and Start throws if that tag or either HUD
        // tag is absent.
        player = GameObject.FindGameObjectWithTag("Body").transform;

        CanBar = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<UISlider>();
        LiderYazisi = GameObject.FindGameObjectWithTag("LiderYazi").GetComponent<UILabel>();
        CanBarAlpha = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<TweenAlpha>();

        CanBarAlpha.PlayForward();

        if (Localization.language == "Türkçe")
        {
            LiderYazisi.text = "" + LiderAdiTR;
        }
        else if (Localization.language == "English")
        {
            LiderYazisi.text = "" + LiderAdiEN;
        }
    }

    void Update()
    {
        // Example: 75 health shows a quarter of the bar, 75 / 300 = 0.25.
        CanBar.value = DAMAGEBOSS / 300;//MAXHP=300

        // Values between 0 and 1 already count as dead, and the Ulduruldu flag limits this branch
        // to a single run.
        if (DAMAGEBOSS < 1 && Ulduruldu == false)
        {
            nav.enabled = false;
            GetComponent<Animator>().SetBool("Yuru", false);

            GM.BossOlduruldu_3();
            GM.Puan += OlumPuani;
            Ulduruldu = true;

            var effectToSpawn = Instantiate(Resources.Load("Prefabler/BOSSLAR/BossPatla")) as GameObject;
            effectToSpawn.transform.position = this.gameObject.transform.position;
            Instantiate(Resources.Load("Sesler/BOSS/_BossPatlaSes"));

            CanBarAlpha.PlayReverse();
            // The removal takes effect at frame end, so chasing and the bomb check below still
            // execute this frame.
            Destroy(TeroristBen);
        }

        transform.LookAt(player);
        // Only the yaw survives, keeping the model upright however high the player stands.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        nav.enabled = true;
        nav.SetDestination(player.position);

        // 0.1 is the speed threshold between the standing and walking animations.
        if (nav.velocity.magnitude > 0.1f)
        {
            GetComponent<Animator>().SetBool("Yuru", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Yuru", false);
        }


        if (GM.UltiAktif16 == true && Bombaladi == false)
        {
            // BombaGM is indexed by BombaLevel, which must lie inside the array.
            Instantiate(GM.BombaGM[GM.BombaLevel], Bomba.transform.position, Bomba.transform.rotation);
            Bombaladi = true;
        }
    }

    void Atesle()
    {
        Rigidbody bulletInstance;
        bulletInstance = Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation) as Rigidbody;
        // The direction is the boss's forward, not the muzzle's, scaled by bulletSpeed.
        bulletInstance.velocity = transform.forward * bulletSpeed;
    }

    void SmoothLook(Vector3 newDirection)
    {
        // Eases the rotation toward newDirection by a Time.deltaTime share per call.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(newDirection), Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        // For AtakTuru 1, 2 and 3 the hit takes 5 to 7, 6 to 8 and 7 to 9, one more for each
        // SilahTuru step from 0 to 2. Other SilahTuru values subtract nothing, though OynatBossKes
        // and the blood still run.
        if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 1)//-5 Hasar
        {
            Debug.Log("DMG 5");

            //SILAH DMG GAIN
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

        if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 2)//-6 Hasar
        {
            Debug.Log("DMG 5");

            //SILAH DMG GAIN
            if (GM.SilahTuru == 0)
            {
                DAMAGEBOSS -= 6;
            }
            else if (GM.SilahTuru == 1)
            {
                DAMAGEBOSS -= 7;
            }
            else if (GM.SilahTuru == 2)
            {
                DAMAGEBOSS -= 8;
            }

            Mhlk.OynatBossKes();

            KanFiskirsin();
        }

        if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 3)//-7 Hasar
        {
            Debug.Log("DMG 5");

            //SILAH DMG GAIN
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

        // Bullets take fixed amounts here: Tekli takes 10, Sawed 15 and G3 20.
        if (other.gameObject.tag == "Kursun_Tekli")
        {
            Debug.Log("DMG 3");
            DAMAGEBOSS -= 10;

            Mhlk.OynatBossKes();

            KanFiskirsin();
        }

        if (other.gameObject.tag == "Kursun_Sawed")
        {
            Debug.Log("DMG 8");
            DAMAGEBOSS -= 15;

            Mhlk.OynatBossKes();

            KanFiskirsin();
        }

        if (other.gameObject.tag == "Kursun_G3")
        {
            Debug.Log("DMG 10");
            DAMAGEBOSS -= 20;

            Mhlk.OynatBossKes();

            KanFiskirsin();
        }


        if (other.gameObject.tag == "Bomba")
        {
            // Urun105, 106 and 107 flags of 1,0,0, 1,1,0 and 1,1,1 take 15, 20 and 35. Any other
            // state takes nothing but still spawns the explosion.
            if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 0 & ObscuredPrefs.GetInt("Urun107") == 0)
            {
                DAMAGEBOSS -= 15;
            }
            else if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 0)
            {
                DAMAGEBOSS -= 20;
                Debug.Log("Level1");
            }
            else if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 1)
            {
                DAMAGEBOSS -= 35;
            }


            var effectToSpawn = Instantiate(Resources.Load("Prefabler/_PatlamaFX")) as GameObject;
            effectToSpawn.transform.position = TeroristBen.transform.position;
            effectToSpawn.transform.rotation = TeroristBen.transform.rotation;

            var SesToSpawn = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
            SesToSpawn.transform.position = TeroristBen.transform.position;

            // Changing the tag first means the bomb no longer matches Bomba during the 0.3 seconds
            // before it is destroyed.
            other.gameObject.tag = "Untagged";
            Destroy(other.gameObject, 0.3f);

        }
    }

    void KanFiskirsin()
    {
        var efecToSpawn = Instantiate(Resources.Load("Prefabler/BOSSLAR/KanFiskir_1")) as GameObject;
        // Blood spawns at KanSpawnTrns with its rotation.
        efecToSpawn.transform.position = KanSpawnTrns.transform.position;
        efecToSpawn.transform.rotation = KanSpawnTrns.transform.rotation;
    }

    void OnTriggerStay(Collider other)
    {
    }

    public void AtesKeles1El()
    {
        if (GM.OyunBitti == false)
        {
            // MzzleSes is looked up by its string name after a random 0.1 to 0.2 seconds, and
            // skipped entirely once OyunBitti is set.
            Invoke("MzzleSes", Random.Range(0.1f, 0.2f));
        }
    }

    public void MzzleSes()
    {
        Atesle();
        Instantiate(Ak1ElAtSes);
        GameObject clone = (GameObject)Instantiate(Muzzle, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
        // Parenting to MuzzleYeri keeps the flash attached while the boss rotates.
        clone.transform.parent = MuzzleYeri.transform;
    }

}
