/*
 * Runs a melee boss that chases the object tagged Body on a NavMeshAgent, takes the same sword,
 * bullet and bomb damage as Boss_7_Kontrol, and dies in one phase once health falls under 1. Its
 * attack is a timed chain: AtesKeles1El waits a random 0.1 to 0.3 seconds, then PalaylaDal fires
 * the animator's Ates trigger. 0.3 seconds later, DmgSesKlc adds damage to the player through
 * MahlukAnaKontrol without any hit check. Start must run before the rest, since it finds the scene
 * objects they use.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Boss_8_Kontrol : MonoBehaviour
{
    
    public float bulletSpeed = 10f;
    public string LiderAdiTR;
    public string LiderAdiEN;
    public bool Ulduruldu;

    /// <summary>
    /// Current health; the bar treats 1500 as full.
    /// </summary>
    public float DAMAGEBOSS;
	public int OlumPuani;
	private UISlider CanBar;
	private TweenAlpha CanBarAlpha;
	private UILabel LiderYazisi;
	public GameObject TeroristBen;

    private MahlukAnaKontrol Mhlk;

    /// <summary>
    /// Pool of sword sound prefabs that PalaSes picks from. It must not be empty when PalaSes runs.
    /// </summary>
    public List<GameObject> AtakKilicSesleri = new List<GameObject>();
    public GameObject Ak1ElAtSes;
	public GameObject Muzzle;
	public Transform MuzzleYeri;
	public Transform MuzzleYeriIki;
	public Transform MuzzleYeriUc;
	private NavMeshAgent nav;
	private Transform player;
	private OyunMenejeri GM;
    public GameObject AK47;
 
    public Rigidbody bullet;
    public GameObject Bomba;
	private bool Bombaladi;
    public Transform KanSpawnTrns;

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
		// For example, 750 health shows as 0.5.
		CanBar.value = DAMAGEBOSS / 1500f;

        // Ulduruldu limits the score, the BossOlduruldu_8 call and the explosion to a single time.
        if (DAMAGEBOSS < 1f && !Ulduruldu)
        {
			nav.enabled = false;
            GetComponent<Animator>().SetBool("Yuru", false);
			GM.BossOlduruldu_8();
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
        // Only yaw is kept, so the boss stays upright.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        nav.enabled = true;
       nav.SetDestination(player.position);
       
		
        // The walk animation follows the agent's real speed, with a small threshold for standing
        // still.
        if (nav.velocity.magnitude > 0.1f)
        {
            GetComponent<Animator>().SetBool("Yuru", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Yuru", false);
        }
		
		// Spawns one ultimate bomb per boss life while the manager's flag is set.
		if(GM.UltiAktif16 == true && Bombaladi == false)
		{
			
			Instantiate(GM.BombaGM[GM.BombaLevel], Bomba.transform.position, Bomba.transform.rotation);
			Bombaladi = true;
		}
    }
	

	
	void Atesle()
	{
	}
	
    void SmoothLook(Vector3 newDirection)
    {
       transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(newDirection), Time.deltaTime);
    }
	
	/// <summary>
	/// Sword hits remove 5, 6 or 7 for attack type 1, and 7, 8 or 9 for types 2 and 3, indexed by
	/// weapon 0 to 2. Other weapon indexes remove nothing but still call OynatBossKes and spawn
	/// blood. Bullets remove 8, 12 or 16 by tag.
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

			// Purchase flags 105, 105+106 and all three give 30, 45 and 75 damage; other
			// combinations only play the explosion.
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
			// Retagging keeps a bomb from counting twice before its delayed destruction.
			other.gameObject.tag = "Untagged";
			Destroy(other.gameObject, 0.3f);
        }
		
	}
		
	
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
	/// Ignored once GM.OyunBitti is set; otherwise PalaylaDal runs after a random 0.1 to 0.3
	/// seconds.
	/// </summary>
	public void AtesKeles1El()
    {
        if (!GM.OyunBitti)
        {
            Invoke("PalaylaDal", Random.Range(0.1f, 0.3f));
        }
    }

    /// <summary>
    /// The 0.3 second delay lets the swing animation play before damage lands. A second
    /// AtesKeles1El call inside that window schedules another full chain.
    /// </summary>
    public void PalaylaDal()
    {
        GetComponent<Animator>().SetTrigger("Ates");
        Invoke("DmgSesKlc", 0.3f);
    }
    public void PalaSes()
    {
        // Random.Range with ints excludes the upper bound, so every index from 0 to Count - 1 can
        // be picked. An empty list gives 0, and the lookup throws.
        int KilicSesi = UnityEngine.Random.Range(0, AtakKilicSesleri.Count);
        GameObject.Instantiate<GameObject>(AtakKilicSesleri[KilicSesi]);


    }
    public void DmgSesKlc()
    {
        
        // Adds 10 to 15 damage, since the integer upper bound of 16 is excluded.
        Mhlk.DAMAGE += UnityEngine.Random.Range(10, 16);
        Mhlk.OynatBossKes();
        Mhlk.OynatDamage();

    }
    public void MzzleSes()
    {
        Atesle();
        Instantiate(Ak1ElAtSes);
    }



}
