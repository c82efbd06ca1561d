/*
 * Drives the fourth boss. Each frame it shows remaining health (DAMAGEBOSS) on a shared UI slider,
 * turns and walks toward the player with a NavMeshAgent, and runs the death sequence once health
 * falls below one. OnTriggerEnter lowers DAMAGEBOSS by an amount chosen from three things: the hit
 * object's tag, the player's attack type on MahlukAnaKontrol, and the weapon type on OyunMenejeri.
 * Boss_4_Silah starts the boss's own attack through AtesKeles1El, which after a random delay fires
 * the animator trigger and then adds damage to the player. Start finds every tagged UI object and
 * manager by scene search, so Update depends on it having run.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Boss_4_Kontrol : MonoBehaviour {
	
	public string LiderAdiTR;
	public string LiderAdiEN;
	public bool Ulduruldu;
	/// <summary>
	/// Remaining health, not damage taken: hits subtract from it. It must be set above zero in the
	/// Inspector, or the first Update runs the death sequence.
	/// </summary>
	public float DAMAGEBOSS = 0;
	public int OlumPuani;
	
	private UISlider CanBar;
	private TweenAlpha CanBarAlpha;
	private UILabel LiderYazisi;
	
	public GameObject TeroristBen;
	private MahlukAnaKontrol Mhlk;
	
	public List<GameObject> AtakKilicSesleri = new List<GameObject>();
	
	public GameObject Ak1ElAtSes;
	public GameObject Muzzle;
	public Transform MuzzleYeri;
	
	public float bulletSpeed = 10.0f;
	private NavMeshAgent nav;
	private Transform player;
	private OyunMenejeri GM;
	
	public GameObject AK47;
	
	public Rigidbody bullet;
	
	public GameObject Bomba;
	private bool Bombaladi;
	
	public Transform KanSpawnTrns;
	
	void Start () {
		Mhlk = FindObjectOfType<MahlukAnaKontrol>();
		
		nav = GetComponent<NavMeshAgent>();
		GM = FindObjectOfType<OyunMenejeri>();
		player = GameObject.FindGameObjectWithTag("Body").transform;
		
		CanBar = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<UISlider>();
		LiderYazisi = GameObject.FindGameObjectWithTag("LiderYazi").GetComponent<UILabel>();
		
		CanBarAlpha = GameObject.FindGameObjectWithTag("BOSSHEALTH").GetComponent<TweenAlpha>();
		CanBarAlpha.PlayForward();
		
		// Only these two languages set the label; any other language leaves the label's existing
		// text.
		if(Localization.language == "Türkçe"){
			LiderYazisi.text = "" + LiderAdiTR;
			}else if(Localization.language == "English"){
			LiderYazisi.text = "" + LiderAdiEN;
			}
	}
	
	
	void Update () {
		
		// The bar shows health as a fraction of 800, so 400 left gives 0.5. No clamping is done
		// here.
		CanBar.value =  (DAMAGEBOSS / 800f);
		if (DAMAGEBOSS < 1) {
			
			// Ulduruldu makes the death sequence, score award and bar fade run once, even though
			// health stays below one on later frames.
			if(!Ulduruldu){
				nav.enabled = false;
				GetComponent<Animator>().SetBool("Yuru" , false);
				
				GM.BossOlduruldu_4();
				GM.Puan += OlumPuani;
				Ulduruldu = true;
				GameObject CorpseSpawn = Instantiate(Resources.Load("Prefabler/BOSSLAR/BossPatla")) as GameObject;
				CorpseSpawn.transform.position = gameObject.transform.position;
				Instantiate(Resources.Load("Sesler/BOSS/_BossPatlaSes"));
				
				
				CanBarAlpha.PlayReverse();
				Destroy(TeroristBen);
			}
		}
		
		
		// Keeping only the yaw stops the boss from tilting when the player is higher or lower.
		transform.LookAt(player);   
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
		nav.enabled = true;
		nav.SetDestination(player.position);
		if(nav.velocity.magnitude >0.1f){
			GetComponent<Animator>().SetBool("Yuru" , true);
			}else{
			GetComponent<Animator>().SetBool("Yuru" , false);
		}
		
		// Bombaladi limits this to one bomb. It is taken from GM.BombaGM at the current BombaLevel
		// on the first frame GM.UltiAktif16 is set.
		if(GM.UltiAktif16 && !Bombaladi) {
			Instantiate(GM.BombaGM[GM.BombaLevel], Bomba.transform.position, Bomba.transform.rotation);
			Bombaladi = true;
		}
	}
	
	void Atesle() {
		// The projectile moves along the boss's forward vector at bulletSpeed, not along the
		// muzzle's facing.
		Rigidbody instantiatedProjectile = Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation) as Rigidbody;
		instantiatedProjectile.velocity = transform.forward * bulletSpeed;
	}
	
	void SmoothLook (Vector3 newDirection) {
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation(newDirection), Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider other){
		// Sword damage for attack type 1 is 5, 6 or 7 for weapon type 0, 1 or 2. Any other weapon
		// type deals nothing but still plays the hit sound and blood.
		if(other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 1){
			print("DMG 5");
			if(GM.SilahTuru == 0){
				DAMAGEBOSS -= 5;
				}
			else if(GM.SilahTuru == 1){
				DAMAGEBOSS -= 6;
				}
			else if(GM.SilahTuru == 2){
				DAMAGEBOSS -= 7;
			}
			Mhlk.OynatBossKes();
			KanFiskirsin();
			
		}
		// Attack types 2 and 3 both take 7, 8 or 9, chosen by weapon type.
		if(other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 2){
			print("DMG 5");
			if(GM.SilahTuru == 0){
				DAMAGEBOSS -= 7;
				}
			else if(GM.SilahTuru == 1){
				DAMAGEBOSS -= 8;
				}
			else if(GM.SilahTuru == 2){
				DAMAGEBOSS -= 9;
			}
			Mhlk.OynatBossKes();
			KanFiskirsin();
		}
		if(other.gameObject.tag == "Kilic" && Mhlk.AtakTuru == 3){
			print("DMG 5");
			if(GM.SilahTuru == 0){
				DAMAGEBOSS -= 7;
				}
			else if(GM.SilahTuru == 1){
				DAMAGEBOSS -= 8;
				}
			else if(GM.SilahTuru == 2){
				DAMAGEBOSS -= 9;
			}
			Mhlk.OynatBossKes();
			KanFiskirsin();
		}
		// Bullet damage depends only on the tag: 8, 12 or 16.
		if(other.tag == "Kursun_Tekli") {
			print("DMG 8");
			DAMAGEBOSS -= 8;
			Mhlk.OynatBossKes();
			KanFiskirsin();
		}
		if(other.tag == "Kursun_Sawed") {
			print("DMG 12");
			DAMAGEBOSS -= 12;
			Mhlk.OynatBossKes();
			KanFiskirsin();
		}
		if(other.tag == "Kursun_G3") {
			print("DMG 16");
			DAMAGEBOSS -= 16;
			Mhlk.OynatBossKes();
			KanFiskirsin();
		}
		if(other.gameObject.tag == "Bomba"){
			// Bomb damage follows the three stored flags: 1/0/0 gives 30, 1/1/0 gives 45, 1/1/1
			// gives 75. Any other combination deals no damage but still plays the explosion.
			if(ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 0 & ObscuredPrefs.GetInt("Urun107") == 0){
				DAMAGEBOSS -= 30;
				}else if(ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 0){
				DAMAGEBOSS -= 45; print("Level1");
				}else if(ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 1){
				DAMAGEBOSS -= 75;
			}
			
			
			GameObject Patlama = Instantiate(Resources.Load("Prefabler/_PatlamaFX")) as GameObject;
			Patlama.transform.position = TeroristBen.transform.position;
			Patlama.transform.rotation = TeroristBen.transform.rotation;
			GameObject Patlamaa = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
			Patlamaa.transform.position = TeroristBen.transform.position;
			
			// Retagging keeps this bomb from matching the Bomba check again during the 0.3 seconds
			// before it is destroyed.
			other.gameObject.tag = "Untagged";
			Destroy(other.gameObject, 0.3f);
		}
		
		
	}
	
	/// <summary>
	/// Spawns the blood effect with KanSpawnTrns's position and rotation.
	/// </summary>
	void KanFiskirsin(){
		GameObject KanFiski = Instantiate(Resources.Load("Prefabler/BOSSLAR/KanFiskir_1")) as GameObject;
		KanFiski.transform.position = KanSpawnTrns.position;
		KanFiski.transform.rotation = KanSpawnTrns.rotation;
	}
	
	void OnTriggerStay (Collider other) {
		
	}
	
	/// <summary>
	/// Called from Boss_4_Silah. Once the game is over it does nothing; otherwise it schedules
	/// PalaylaDal 1 to 1.5 seconds later.
	/// </summary>
	public void AtesKeles1El() {
		
		if(!GM.OyunBitti){
			Invoke("PalaylaDal" , Random.Range(1f, 1.5f));
		}
	}
	
	/// <summary>
	/// Damage reaches the player 0.3 seconds after the animation trigger.
	/// </summary>
	public void PalaylaDal() {
		GetComponent<Animator>().SetTrigger("Ates");
		Invoke("DmgSesKlc" , 0.3f);
		
	}
	
	public void PalaSes() {
		int Secimsonra = Random.Range(0 , AtakKilicSesleri.Count);
		Instantiate(AtakKilicSesleri[Secimsonra]);
	}
	
	public void DmgSesKlc() {
		// Integer Random.Range excludes its maximum, so each hit adds 6 or 7.
		Mhlk.DAMAGE += UnityEngine.Random.Range(6, 8);
		Mhlk.OynatBossKes();
		Mhlk.OynatDamage();
		
	}
	/// <summary>
	/// Fires a projectile and plays the shot sound. The muzzle flash is parented to MuzzleYeri so
	/// it follows the weapon.
	/// </summary>
	public void MzzleSes() {
		Atesle();
		Instantiate(Ak1ElAtSes);
		GameObject mzzlee = (GameObject)Instantiate(Muzzle, MuzzleYeri.position, MuzzleYeri.rotation);
		mzzlee.transform.parent = MuzzleYeri.transform;
	}
}
