/*
 * Runs a boss enemy that chases the object tagged Body on a NavMeshAgent, shoots from up to three
 * muzzles, and takes damage from sword, bullet and bomb triggers. Health lives in DAMAGEBOSS.
 * OnTriggerEnter lowers it, and Update reads it each frame to drive the shared boss health slider
 * and a phase counter. Each of the first two phase changes refills health and drops one gun, which
 * also shrinks the set of muzzles used. Boss_7_Silah starts each shot by calling AtesKeles1El;
 * after a short random delay this runs MzzleSes, which fires through Atesle and then advances the
 * muzzle counter. Start must run first, since it finds the scene objects the other methods use.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Boss_7_Kontrol : MonoBehaviour
{

    public float bulletSpeed = 10f;
    public string LiderAdiTR;
    public string LiderAdiEN;
    public bool Ulduruldu;

    /// <summary>
    /// Current health. The bar shows it as a fraction of 1000, and it is refilled at each phase
    /// change, so the inspector value only sets the first phase.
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
	public Transform MuzzleYeriIki;
	public Transform MuzzleYeriUc;
	private NavMeshAgent nav;
	private Transform player;
	private OyunMenejeri GM;
    public GameObject AK47;
    public GameObject AK472;
    public GameObject AK47Agiz;
    public Rigidbody bullet;
    public GameObject Bomba;
	private bool Bombaladi;
    public Transform KanSpawnTrns;
	/// <summary>
	/// Selects which of the three muzzles the next shot uses, cycling 0, 1, 2 and back to 0 in
	/// MzzleSes.
	/// </summary>
	private int AtesSirasi;
	/// <summary>
	/// Phase counter from 0 to 3. It rises by one each time health falls under 200, and death is
	/// only possible once it reaches 3.
	/// </summary>
	private int OlumSirasi;


    void Start()
    {
		Mhlk = FindObjectOfType<MahlukAnaKontrol>();
		nav = GetComponent<NavMeshAgent>();	
		GM = FindObjectOfType<OyunMenejeri>();	
		player = GameObject.FindGameObjectWithTag("Body").transform;
		CanBar = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<UISlider>();
		LiderYazisi = GameObject.FindGameObjectWithTag("LiderYazi").GetComponent<UILabel>();
		CanBarAlpha = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<TweenAlpha>();
        CanBarAlpha.PlayForward();
        // The leader name label is set only for these two language strings; any other language
        // leaves its text as it was.
        if (Localization.language == "Türkçe")
        {
			LiderYazisi.text = string.Empty + LiderAdiTR;
		}
        else if (Localization.language == "English")
        {
			LiderYazisi.text = string.Empty + LiderAdiEN;
		}
    }


    void Update()
    {
		// Slider fill is health over 1000, so 800 health shows 0.8.
		CanBar.value = DAMAGEBOSS / 1000f;
		// The phase steps form an else-if chain, so at most one runs per frame. For example,
		// health 150 in phase 0 becomes 800 and phase 1, and a later drop under 200 moves it to
		// 600 and phase 2. In phase 3 none of them match, so health can fall to zero.
		if(DAMAGEBOSS < 200f && OlumSirasi == 0)
        {          
            DAMAGEBOSS = 800f;
			OlumSirasi = 1;
            // The first gun is detached from the boss, handed to physics so it falls, and given
            // its OtoYoket component. From now on, shots meant for the third muzzle use
            // MuzzleYeri.
            AK47Agiz.transform.parent = null;
            AK47Agiz.GetComponent<Rigidbody>().isKinematic = false;
            AK47Agiz.GetComponent<OtoYoket>().enabled = true;
        }
		else if(DAMAGEBOSS < 200f && OlumSirasi == 1)
        {
            DAMAGEBOSS = 600f;
			OlumSirasi = 2;
            // Second gun drop. From phase 2 on, shots meant for the second muzzle also use
            // MuzzleYeri.
            AK472.transform.parent = null;
            AK472.GetComponent<Rigidbody>().isKinematic = false;
            AK472.GetComponent<OtoYoket>().enabled = true;
     
		}
		else if(DAMAGEBOSS < 200f && OlumSirasi == 2)
		{
            // The third step refills health without dropping anything.
            DAMAGEBOSS = 400f;
			OlumSirasi = 3;
       
        }

        // Death needs phase 3 as well as health under 1. Ulduruldu limits the score, the manager
        // call and the explosion to a single time.
        if (DAMAGEBOSS < 1f && !Ulduruldu && OlumSirasi == 3)
        {
			nav.enabled = false;
            GetComponent<Animator>().SetBool("Yuru", false);
			GM.BossOlduruldu_7();
			GM.Puan += OlumPuani;
			Ulduruldu = true;
            GameObject go = Instantiate(Resources.Load("Prefabler/BOSSLAR/BossPatla")) as GameObject;
            go.transform.position = gameObject.transform.position;
            Instantiate(Resources.Load("Sesler/BOSS/_BossPatlaSes"));
            CanBarAlpha.PlayReverse();
            Destroy(TeroristBen);
        }
		
		//Takip Bölümü
        transform.LookAt(player);
        // Only the yaw from LookAt is kept, so the boss stays upright when the player is higher or
        // lower.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        nav.enabled = true;
       nav.SetDestination(player.position);
		
		// The walk animation follows the agent's actual speed, with 0.1 as a threshold so a
		// near-stopped agent counts as standing.
		if (nav.velocity.magnitude > 0.1f)
        {
            GetComponent<Animator>().SetBool("Yuru", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Yuru", false);
        }
		
		// While the manager's ultimate flag is set, one bomb from GM.BombaGM at index
		// GM.BombaLevel is spawned at the Bomba marker. Bombaladi limits this to one bomb for the
		// boss's whole life.
		if(GM.UltiAktif16 == true && Bombaladi == false)
		{
			
			Instantiate(GM.BombaGM[GM.BombaLevel], Bomba.transform.position, Bomba.transform.rotation);
			Bombaladi = true;
		}
    }
	

	
	/// <summary>
	/// Spawns a bullet at the muzzle chosen by AtesSirasi, falling back to MuzzleYeri for muzzles
	/// whose gun has dropped. The bullet travels along the boss's forward direction at bulletSpeed,
	/// whatever the muzzle's own facing.
	/// </summary>
	void Atesle()
	{
        if (AtesSirasi == 0)
		{
			Rigidbody bulletInstance = (Rigidbody)Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
            bulletInstance.velocity = transform.forward * bulletSpeed;
		}
        else if (AtesSirasi == 1)
        {
			// OlumSirasi above 1 means the second gun has been dropped.
			if(OlumSirasi > 1)
			{
                Rigidbody bulletInstance = (Rigidbody)Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
                bulletInstance.velocity = transform.forward * bulletSpeed;
			}
			else
			{
                Rigidbody bulletInstance = (Rigidbody)Instantiate(bullet, MuzzleYeriIki.transform.position, MuzzleYeriIki.transform.rotation);
                bulletInstance.velocity = transform.forward * bulletSpeed;
			}
        }
		else if (AtesSirasi == 2)
        {
			// The third muzzle is used only before the first phase change.
			if(OlumSirasi > 0)
			{
                Rigidbody bulletInstance = (Rigidbody)Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
                bulletInstance.velocity = transform.forward * bulletSpeed;
			}
			else
			{
                Rigidbody bulletInstance = (Rigidbody)Instantiate(bullet, MuzzleYeriUc.transform.position, MuzzleYeriUc.transform.rotation);
                bulletInstance.velocity = transform.forward * bulletSpeed;
			}
        }		
	}
	
    void SmoothLook(Vector3 newDirection)
    {
       transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(newDirection), Time.deltaTime);
    }
	
	/// <summary>
	/// Sword damage depends on the player's attack type from MahlukAnaKontrol and the weapon index
	/// from the manager; for example, attack type 2 with weapon 1 removes 8. A weapon index outside
	/// 0 to 2 removes nothing but still calls OynatBossKes and spawns blood.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 1)
        {
            Debug.Log("DMG 5");
            if (GM.SilahTuru == 0)
            {
                DAMAGEBOSS -= 5f;
            }
            else if (GM.SilahTuru == 1)
            {
                DAMAGEBOSS -= 6f;
            }
            else if (GM.SilahTuru == 2)
            {
                DAMAGEBOSS -= 7f;
            }
            Mhlk.OynatBossKes();
			KanFiskirsin();
        }
		
		if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 2)
        {
            Debug.Log("DMG 5");
            if (GM.SilahTuru == 0)
            {
                DAMAGEBOSS -= 7f;
            }
            else if (GM.SilahTuru == 1)
            {
                DAMAGEBOSS -= 8f;
            }
            else if (GM.SilahTuru == 2)
            {
                DAMAGEBOSS -= 9f;
            }
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }
		
		if (other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 3)
        {
            Debug.Log("DMG 5");
            if (GM.SilahTuru == 0)
            {
                DAMAGEBOSS -= 7f;
            }
            else if (GM.SilahTuru == 1)
            {
                DAMAGEBOSS -= 8f;
            }
            else if (GM.SilahTuru == 2)
            {
                DAMAGEBOSS -= 9f;
            }
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }

		
		// Bullet hits remove a fixed amount by tag: 8, 12 or 16.
		if (other.gameObject.tag == "Kursun_Tekli")
        {
			Debug.Log("DMG 8");
            DAMAGEBOSS -= 8f;
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }
		
		if (other.gameObject.tag == "Kursun_Sawed")
        {
			Debug.Log("DMG 12");
            DAMAGEBOSS -= 12f;
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }
		
		if (other.gameObject.tag == "Kursun_G3")
        {
            Debug.Log("DMG 16");
            DAMAGEBOSS -= 16f;
            Mhlk.OynatBossKes();
            KanFiskirsin();
        }
		
		if (other.gameObject.tag == "Bomba")
        {

			// Bomb damage depends on three stored purchase flags: 105 alone gives 30, 105 and 106
			// give 45, and all three give 75. Any other combination removes nothing but still
			// plays the explosion.
			if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 0 & ObscuredPrefs.GetInt("Urun107") == 0)
			{
				
				DAMAGEBOSS -= 30f;
				
			}
			
			else if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 0)
			{
				
				DAMAGEBOSS -= 45f;
				Debug.Log("Level1");
				
			}
			
			else if (ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 1)
			{
				
				DAMAGEBOSS -= 75f;
				
			}
			
			
			GameObject go = Instantiate(Resources.Load("Prefabler/_PatlamaFX")) as GameObject;
			go.transform.position = TeroristBen.transform.position;
			go.transform.rotation = TeroristBen.transform.rotation;
			GameObject go2 = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
			go2.transform.position = TeroristBen.transform.position;
			// Retagging stops the same bomb from being counted again by another trigger contact
			// during the 0.3 seconds before it is destroyed.
			other.gameObject.tag = "Untagged";
			Destroy(other.gameObject, 0.3f);
        }
		
	}
		
	
	/// <summary>
	/// Shared by every damaging hit; the blood prefab is loaded from Resources on each call.
	/// </summary>
	void KanFiskirsin()
    {
       GameObject go = Instantiate(Resources.Load("Prefabler/BOSSLAR/KanFiskir_1")) as GameObject;
        go.transform.position = KanSpawnTrns.position;
        go.transform.rotation = KanSpawnTrns.rotation;
    }
	
	void OnTriggerStay(Collider other)
    {
      	
    }
	
	/// <summary>
	/// Entry point for the firing cycle. Nothing happens once GM.OyunBitti is set; otherwise
	/// MzzleSes runs after a random 0.1 to 0.2 second delay.
	/// </summary>
	public void AtesKeles1El()
    {
        if (!GM.OyunBitti)
        {
            Invoke("MzzleSes", Random.Range(0.1f, 0.2f));
        }
    }

    /// <summary>
    /// Atesle must run before AtesSirasi changes, so the bullet and the muzzle flash use the same
    /// muzzle. Each flash is parented to its muzzle so it moves with the boss. For example, three
    /// calls in phase 0 fire from MuzzleYeri, then MuzzleYeriIki, then MuzzleYeriUc.
    /// </summary>
    public void MzzleSes()
    {
		Atesle();
        Instantiate(Ak1ElAtSes);
		
		if (AtesSirasi == 0)
        {
			GameObject go = (GameObject)Instantiate(Muzzle, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
            go.transform.parent = MuzzleYeri.transform;
            AtesSirasi = 1;
        }
        else if (AtesSirasi == 1)
        {
			if(OlumSirasi > 1)
			{
				GameObject go = (GameObject)Instantiate(Muzzle, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
				go.transform.parent = MuzzleYeri.transform;
			}
			else
			{
				GameObject go = (GameObject)Instantiate(Muzzle, MuzzleYeriIki.transform.position, MuzzleYeriIki.transform.rotation);
				go.transform.parent = MuzzleYeriIki.transform;
			}

            AtesSirasi = 2;
        }
        else if (AtesSirasi == 2)
        {
			if(OlumSirasi > 0)
			{
				GameObject go = (GameObject)Instantiate(Muzzle, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
				go.transform.parent = MuzzleYeri.transform;
			}
			else
			{
				GameObject go = (GameObject)Instantiate(Muzzle, MuzzleYeriUc.transform.position, MuzzleYeriUc.transform.rotation);
				go.transform.parent = MuzzleYeriUc.transform;
			}
			AtesSirasi = 0;
        }
    }
}
