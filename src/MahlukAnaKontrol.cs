/*
 * Drives the player creature. Each frame it turns toward its target, casts a ray to count aim time
 * on a "Terorist", adds burn damage, eases the camera bank values and ends the game once DAMAGE
 * passes 100. Atak1/Atak2/Atak3 fire animator triggers, or set AtesEt when armed for TufekKontrol
 * to consume, and set Nisanla so the next focus contact becomes the target. Animation events then
 * set AtakTuru, which makes OnTriggerStay call the matching Geber variant on a touching Terorist.
 * The end event resets AtakTuru and calls NisanSifirla 0.6 s later, which restores walking and
 * attacking.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class MahlukAnaKontrol : MonoBehaviour {
	/// <summary>
	/// When true, DAMAGE above 100 does not end the game.
	/// </summary>
	public ObscuredBool TengriMod;
	public ObscuredBool Silahli;
	public UITexture HPBar;
	public Animator Mahluk;
	/// <summary>
	/// 0 means no cutting window. 1 to 4 select Geber, Geber2, Geber3 or Geber4 in OnTriggerStay.
	/// It is reset to 0 after the first hit, so a window strikes at most one Terorist.
	/// </summary>
	public int AtakTuru;
	public Transform target;
	public GameObject KilicCekSes;
	public DemoRpgGameCS Cam;
	/// <summary>
	/// Damage taken, on a 0 to 100 scale. It is clamped at 0 from below, and passing 100 kills the
	/// creature.
	/// </summary>
	public ObscuredFloat DAMAGE = 0;
	public ObscuredFloat DAMAGEYelekle = 0;
	public bool CamDegis;
	/// <summary>
	/// Set by the attack methods. A focus contact consumes it when unarmed, and NisanSifirla clears
	/// it.
	/// </summary>
	private bool Nisanla;
	public DemoRpgGameCS GMST;
	private bool GbrAnm;
	private OyunMenejeri GM;
	public List<GameObject> AtakKilicSesleri = new List<GameObject>();
	public List<GameObject> DMGSesleri = new List<GameObject>();
	public List<GameObject> AyakSesleri = new List<GameObject>();
	public List<GameObject> BossKesmeSesleri = new List<GameObject>();
	public bool AciSesiCikti;
	public bool AciSesiCiktiMolotof;
	public bool YerdeDusman;
	public bool Yaniyor;
	/// <summary>
	/// Cleared by Atak1 and Atak2 and restored only by NisanSifirla, so a new attack waits for the
	/// previous one to finish. Atak3 neither checks nor clears it.
	/// </summary>
	public bool AtakYapabilirsin;
	public bool Yuruyebilir;
	public ObscuredBool AtesEt;
	private bool Atesledim;
	public float AtesMesafesi = 40;
	private float AimSure;
	// Use this for initialization
	void Start () {
	Cam = FindObjectOfType<DemoRpgGameCS>();
	Mahluk = GetComponent<Animator>();
	GM = FindObjectOfType<OyunMenejeri>();
	AtakYapabilirsin = true;
	Yuruyebilir = true;
	}
	
	// Update is called once per frame
	void Update () {
	// Bar fill is DAMAGE/100, so a DAMAGE of 25 gives a fill of 0.25.
	HPBar.fillAmount = DAMAGE / 100;
		transform.LookAt(target);
		// Zeroing pitch and roll keeps only the yaw from LookAt, so the body stays upright.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
		// fwd is the local left axis in world space, so the ray along -fwd points to the
		// creature's right, up to AtesMesafesi units (40 by default).
		Vector3 fwd = transform.TransformDirection(Vector3.left);
		RaycastHit hit;
		if(Physics.Raycast (transform.position, -fwd, out hit, AtesMesafesi))
		{
		if(Atesledim == false && hit.collider.gameObject.tag == "Terorist")
		{
		Debug.Log("Teror");
		AimSure += Time.deltaTime;
		}
		}
		
		Debug.DrawRay(transform.position, -fwd, Color.green);
	
	if(Yaniyor == true)
	{
	// Burning adds 4 per second, so from 0 it takes about 25 s to pass 100.
	DAMAGE += Time.deltaTime  * 4;
		// MolotofAciSes clears the flag 0.5 s later, so the burn pain sound plays at most once per
		// half second.
		if(AciSesiCiktiMolotof == false)
		{
		int AcSource = Random.Range(0,DMGSesleri.Count);
		Instantiate(DMGSesleri[AcSource]);
		AciSesiCiktiMolotof = true;
		Invoke("MolotofAciSes",0.5f);
		}
	}
	
		if(DAMAGE < 0)
		{
		DAMAGE = 0;
		}
		
		// The banks ease at 50 units per second: toward 120 and 60 inside a KameraDegis zone, and
		// back to 60 and 25 outside it. Going from 60 to 120 takes 1.2 s. The last frame's step
		// can overshoot slightly.
		if(CamDegis == true)
		{
		if(Cam.camFarBank < 120)
		{
		Cam.camFarBank += Time.deltaTime * 50;
		}
		if(Cam.camCloseBank < 60)
		{
		Cam.camCloseBank += Time.deltaTime * 50;
		}
		}
		
		if(CamDegis == false)
		{
		if(Cam.camFarBank > 60)
		{
		Cam.camFarBank -= Time.deltaTime * 50;
		}
		if(Cam.camCloseBank > 25)
		{
		Cam.camCloseBank -= Time.deltaTime * 50;
		}
		}
		
		// Setting GM.OyunBitti inside this block makes the death handling and the death-count
		// increment run once per game.
		if(DAMAGE > 100 && GM.OyunBitti == false && !TengriMod)
		{
		//Animatöre Öldüğünü Söyle
		Yuruyebilir = false;
		GM.OyunBitti = true;
		
			if(GbrAnm == false)
			{
			Mahluk.SetBool("Geberdi",true);
			GbrAnm = true;
			}
		
		// Deaths are counted across sessions. On the third, with Level above 1, the wave drops by
		// one (5 becomes 4) and the count resets. At Level 1 the count keeps growing. Only story
		// mode saves its level as the wave.
		ObscuredPrefs.SetInt("3Hak",ObscuredPrefs.GetInt("3Hak") + 1);
		
		
			if(ObscuredPrefs.GetInt("3Hak") >= 3 && GM.Level > 1 && GM.OyunModum == 0)
			{
			GM.Level -= 1;
			ObscuredPrefs.SetInt("Wave",GM.Level);
			ObscuredPrefs.SetInt("3Hak",0);
			}
			else if(GM.OyunModum == 0)
			{
			ObscuredPrefs.SetInt("Wave",GM.Level);
			}
			
		// Saves the shop points on death.
		ObscuredPrefs.SetInt("MagazaPoint",GM.OlenKurtMagazaPoint);
		}
	}
	
	/// <summary>
	/// Unarmed, it picks the standing or grounded attack animation. Armed, it only sets AtesEt if
	/// that is not already pending.
	/// </summary>
	public void Atak1()
	{
		if(AtakYapabilirsin == true && GM.OyunBitti == false)
		{
			if(YerdeDusman == false && Silahli == false)
			{
			Mahluk.SetTrigger("Atak1");
			Nisanla = true;
			}
			else if(YerdeDusman == true && Silahli == false)
			{
			Mahluk.SetTrigger("Atak_2_Yerde");
			Nisanla = true;
			}
			else if(Silahli == true && AtesEt == false)
			{
			Nisanla = true;
			AtesEt = true;
			Debug.Log("Ates");
			}
		// Cleared even when no branch ran, for example armed with AtesEt already true. In that
		// case only NisanSifirla re-enables attacking.
		AtakYapabilirsin = false;
		}
	}
	
	void OynatSes()
	{
	int Source = Random.Range(0,AtakKilicSesleri.Count);
	Instantiate(AtakKilicSesleri[Source]);
	}
	
	void OynatAyakSes()
	{
	int Source = Random.Range(0,AyakSesleri.Count);
	Instantiate(AyakSesleri[Source]);
	}
	
	public void OynatBossKes()
	{
	int Source = Random.Range(0,BossKesmeSesleri.Count);
	Instantiate(BossKesmeSesleri[Source]);
	}
	
	void OynatKilicCek()
	{
	Instantiate(KilicCekSes);
	}
	
	/// <summary>
	/// The pain sound and the Hasar trigger play only when AciSesiCikti is clear. Every call,
	/// played or not, schedules AciSes to clear the flag 0.7 s later.
	/// </summary>
	public void OynatDamage()
	{
		if(AciSesiCikti == false)
		{
		int Source = Random.Range(0,DMGSesleri.Count);
		Instantiate(DMGSesleri[Source]);
		AciSesiCikti = true;
		Mahluk.SetTrigger("Hasar");
		Invoke("AciSes",0.7f);
		}
		else
		{
		Invoke("AciSes",0.7f);
		}
	}
	
	void MolotofAciSes()
	{
	AciSesiCiktiMolotof = false;
	}
	
	void AciSes()
	{
	AciSesiCikti = false;
	}
	
	//BEL KESME
	public void Atak1BelKes()
	{
	AtakTuru = 1;
	}
	
	/// <summary>
	/// The end event closes the window and returns control 0.6 s later through NisanSifirla.
	/// </summary>
	public void Atak1BelKesti()
	{
	AtakTuru = 0;
	Invoke("NisanSifirla",0.6f);
	}
	
	public void Atak2Kes()
	{
	AtakTuru = 2;
	}
	
	public void Atak2Kesi()
	{
	AtakTuru = 0;
	Invoke("NisanSifirla",0.6f);
	}
	
	public void Atak2()
	{

		if(AtakYapabilirsin == true && GM.OyunBitti == false)
		{
			if(YerdeDusman == false && Silahli == false)
			{
			Mahluk.SetTrigger("Atak_2");
			Nisanla = true;
			}
			else if(YerdeDusman == true && Silahli == false)
			{
			Mahluk.SetTrigger("Atak_2_Yerde");
			Nisanla = true;
			}
			else if(Silahli == true)
			{
			Nisanla = true;
			AtesEt = true;
			}
		AtakYapabilirsin = false;
		}
	}
	
	public void Atak2YerdeKes()
	{
	AtakTuru = 4;
	}
	
	public void Atak2YerdeKesti()
	{
	AtakTuru = 0;
	Invoke("NisanSifirla",0.6f);
	}
	
	/// <summary>
	/// Unlike Atak1 and Atak2, this ignores AtakYapabilirsin, so it can interrupt an attack in
	/// progress.
	/// </summary>
	public void Atak3()
	{
	if(GM.OyunBitti == false)
	{
	if(YerdeDusman == false && Silahli == false)
	{
	Mahluk.SetTrigger("Atak_3");
	Nisanla = true;
	}
	else if(YerdeDusman == true && Silahli == false)
	{
	Mahluk.SetTrigger("Atak_2_Yerde");
	Nisanla = true;
	}
	else if(Silahli == true)
	{
	Nisanla = true;
	AtesEt = true;
	}
	}
	}
	
	public void Atak3Kes()
	{
	AtakTuru = 3;
	}
	
	public void Atak3Kesi()
	{
	AtakTuru = 0;
	Invoke("NisanSifirla",0.6f);
	}
	
	/// <summary>
	/// Also reached from TufekKontrol 0.3 s after each shot.
	/// </summary>
	public void NisanSifirla()
	{
	Nisanla = false;
	YerdeDusman = false;
	Cam.enabled = true;
	Yuruyebilir = true;
	AtakYapabilirsin = true;
	}
	
	//BU KISIMDA TETİKLENİRSE DÜŞMANI VUR
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "KameraDegis")
		{
		CamDegis = true;
		}
		
		if(other.gameObject.tag == "OdakYerde")
		{
		YerdeDusman = true;
		}
		
		
		if(other.gameObject.tag == "Terorist" && AtakTuru == 1)
		{
		
		// TeroristID 0 selects Terorist_1_Kontrol and 1 selects Terorist_2_Kontrol. Any other ID
		// is not hit, but AtakTuru is still reset below.
		if(other.gameObject.GetComponent<TeroristID>().ID == 0)
		{
		other.gameObject.GetComponent<Terorist_1_Kontrol>().Geber();
		}
		if(other.gameObject.GetComponent<TeroristID>().ID == 1)
		{
		other.gameObject.GetComponent<Terorist_2_Kontrol>().Geber();
		}
		
		AtakTuru = 0;
		}
		
		if(other.gameObject.tag == "Terorist" && AtakTuru == 2)
		{
		
		if(other.gameObject.GetComponent<TeroristID>().ID == 0)
		{
		other.gameObject.GetComponent<Terorist_1_Kontrol>().Geber2();
		}
		if(other.gameObject.GetComponent<TeroristID>().ID == 1)
		{
		other.gameObject.GetComponent<Terorist_2_Kontrol>().Geber2();
		}
		
		AtakTuru = 0;
		}
		
		if(other.gameObject.tag == "Terorist" && AtakTuru == 3)
		{
		
		if(other.gameObject.GetComponent<TeroristID>().ID == 0)
		{
		other.gameObject.GetComponent<Terorist_1_Kontrol>().Geber3();
		}
		if(other.gameObject.GetComponent<TeroristID>().ID == 1)
		{
		other.gameObject.GetComponent<Terorist_2_Kontrol>().Geber3();
		}
		
		AtakTuru = 0;
		}
		
		if(other.gameObject.tag == "Terorist" && AtakTuru == 4)
		{
		
		if(other.gameObject.GetComponent<TeroristID>().ID == 0)
		{
		other.gameObject.GetComponent<Terorist_1_Kontrol>().Geber4();
		}
		if(other.gameObject.GetComponent<TeroristID>().ID == 1)
		{
		other.gameObject.GetComponent<Terorist_2_Kontrol>().Geber4();
		}
		
		AtakTuru = 0;
		}
		
		
		//KAMERA ODAĞI SEÇİMİ
		if(other.gameObject.tag == "Odak" && Nisanla == true && Silahli == false)
		{
		Yuruyebilir = false;
		target = other.gameObject.transform;
		Nisanla = false;
		}
		
		if(other.gameObject.tag == "OdakYerde" && Nisanla == true && Silahli == false)
		{
		Yuruyebilir = false;
		target = other.gameObject.transform;
		Nisanla = false;
		}
		
		
		//SİLAH AÇINCA NİŞAN ALMA KODU
		if((other.gameObject.tag == "Terorist" || other.gameObject.tag == "BOSS_1" || other.gameObject.tag == "BOSS_2" || other.gameObject.tag == "BOSS_3" || other.gameObject.tag == "BOSS_4" || other.gameObject.tag == "BOSS_5" || other.gameObject.tag == "BOSS_6" || other.gameObject.tag == "BOSS_7" || other.gameObject.tag == "BOSS_8") && Nisanla == true && Silahli == true && AtesEt == true)
		{
		Yuruyebilir = false;
		target = other.gameObject.transform;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
	// Leaving a zone clears the flag its OnTriggerStay sets.
	if(other.gameObject.tag == "KameraDegis")
	{
	CamDegis = false;
	}
	
	if(other.gameObject.tag == "OdakYerde")
	{
	YerdeDusman = false;
	}
	}
	
}
