/*
 * Runs one play session. On start it reads saved progress, weapon, ammo and mode from
 * ObscuredPrefs, hooks the anti-cheat handlers, and finds the level manager, shop and player. Each
 * frame it refreshes labels, fills and drains the F16 special-attack bar, applies the current
 * weapon through the shop object, and once OyunBitti is set it shows the death menu and saves.
 * Other scripts report kills and boss deaths through the public kill methods, which add shop
 * points; the boss methods also advance Level and save at once. UI buttons call the pause, shop,
 * special-attack, restart and main-menu methods, and Kaydet is the single place where state is
 * written back to prefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

public class OyunMenejeri : MonoBehaviour {
	LevelManageri LVL;
	DukkanGM Dukkan;

	public MahlukAnaKontrol Mahluk; //Player

	/// <summary>
	/// Toggled only by Pause; while it is true, Update stops re-applying the weapon through Dukkan.
	/// </summary>
	public bool Paused;
	public TweenAlpha PauseMenu;
	public GameObject PauseButon;
	
	/// <summary>
	/// Set from outside this class; from then on every Update keeps the death menu shown, and the
	/// first such frame saves.
	/// </summary>
	public bool OyunBitti;
	public TweenAlpha OlumMenusu;
	public TweenAlpha OlumMenusuSinirsiz;

	
	public float SpawnHizi; 
	
	public ObscuredInt Puan;
	public ObscuredInt Level;
	
	public ObscuredInt OlenKurt;

	/// <summary>
	/// HP25 and HP50 are loaded from prefs and saved back; the Seri variants start at 0 each
	/// session and are always saved as 0.
	/// </summary>
	public ObscuredInt HP25;
	public ObscuredInt HP50;
	public ObscuredInt HP25Seri;
	public ObscuredInt HP50Seri;
	
	public ObscuredInt TempKurtLesParcaSpawn;
	public ObscuredInt TabancaSarjorSayisi;
	public ObscuredInt PompaliSarjorSayisi;
	public ObscuredInt G3SarjorSayisi;
	/// <summary>
	/// Weapon id from 0 to 5, dispatched in Update; mode 1 forces 0 and never saves it.
	/// </summary>
	public ObscuredInt SilahTuru;
	bool SilahAyariCekti;

	public float TufekorDegistirmeSuresi = 0.2f;
	public float G3DegistirmeSuresi = 0.25f;
	public float SilahSarjorDegistirmeSuresi;
	
	
	
	public UILabel Puanlabel;
	public UILabel PauseCizgi;
	public TweenAlpha PuanCevresi;
	
	public UILabel OlenKurtLabel;
	public bool ignoreTimeScale = true;
	
	
	public Transform[] SpawnListe;

	public bool BossFight;

	/// <summary>
	/// True while the special attack runs; it is cleared once UltiPuani drains below 0.01.
	/// </summary>
	public ObscuredBool UltiAktif16;
	public ObscuredBool UltiAcabilir;
	
	/// <summary>
	/// Bar fill kept in the range 0 to 1 by Update and shown as the UltiUI fill amount.
	/// </summary>
	public float UltiPuani;
	public UITexture UltiUI;
	public TweenAlpha UltiBtnAlpha;
	
	public int SpawnedKurt;
	public int SpawnedKurtTemp;
	public UILabel KurtSayaci;
	
	public DemoRpgGameCS RpgCam;
	
	public TweenAlpha DukkanTween;
	public Camera DukkanCam;
	public ObscuredInt OlenKurtMagazaPoint;
	public ObscuredInt OlenKurtTemp;
	public UILabel MagazaOlenKurtLabel;
	bool DukkanAcik;

	public GameObject UyariLabel;

	public GameObject[] BombaGM;
	public ObscuredInt BombaLevel;


	public GameObject SilahNisangah;

	public Material Kiyafet1Terorist_2_KirmiziUst;
	public Material Kiyafet1Terorist_2_KirmiziAlt;
	public Material Kiyafet1Terorist_3_KirmiziUst;
	public Material Kiyafet1Terorist_3_KirmiziAlt;
	public Material Kiyafet1Terorist_4_YesilUst;
	public Material Kiyafet1Terorist_4_YesilAlt;

	public Material Terorist_1KafaAcik;
	public Material Terorist_1KafaKapali;


	/// <summary>
	/// Guards the game-over save so it happens on one frame only; any explicit Kaydet call also
	/// sets it.
	/// </summary>
	bool kaydetti;
	int templevel;

	/// <summary>
	/// 0 is the wave mode and 1 the endless mode, read from the OyunModu key.
	/// </summary>
	public int OyunModum;
	public int TutorOlen;

	public BoxCollider MagazaKapa;

	public GameObject UltiButon;

	public GameObject RewardHP;

	public TweenAlpha SeriMod;

	//Begin Cheat Detector
	void Start () {
		// Both anti-cheat hooks call the same handler, which resets saved progress keys.
		ObscuredCheatingDetector.StartDetection(HileciOrospuEvladi);
		ObscuredPrefs.onAlterationDetected = HileciOrospuEvladi;
		
		
		AudioListener.pause = false;
		ObscuredPrefs.SetInt("Urun0", 1);
		
		ObscuredPrefs.SetInt("Urun123", 1);

		OyunModum = ObscuredPrefs.GetInt("OyunModu"); 
		//0 Normal +1 Sýnýrsýz Mod
		templevel = ObscuredPrefs.GetInt("Wave");
		Debug.Log("" + templevel);
		
		// Wave mode restores the saved wave capped at 40. A save of 12 gives Level 12 and 55 gives
		// 40, while 0 or 1 leaves Level at its serialized value.
		if(OyunModum == 0){
			if(templevel > 1 && templevel < 41){
				Level = ObscuredPrefs.GetInt("Wave");
			}else if(templevel >= 40){
				Level = 40;
			}
		}else{
			Level = 1;
			KurtSayaci.text = "∞";
		}
		
		OlenKurtMagazaPoint = ObscuredPrefs.GetInt("MagazaPoint");
		
		HP25 = ObscuredPrefs.GetInt("HP25");
		HP50 = ObscuredPrefs.GetInt("HP50");
		HP25Seri = 0;
		HP50Seri = 0;
		
		if(OyunModum != 1){
			SilahTuru = ObscuredPrefs.GetInt("SilahTuru");
		}
		
		// Endless mode enables NetBaglantisi, disables the store collider, forces the first
		// weapon, hides the special-attack button and shows the reward HP object.
		if(OyunModum == 1){
			GetComponent<NetBaglantisi>().enabled = true;
			MagazaKapa.enabled = false;
			
			SilahTuru = 0;
			
			UltiButon.SetActive(false);
			RewardHP.SetActive(true);
			
		}
		
		TabancaSarjorSayisi = ObscuredPrefs.GetInt("TabancaSarjor");
		PompaliSarjorSayisi = ObscuredPrefs.GetInt("PompaliSarjor");
		G3SarjorSayisi = ObscuredPrefs.GetInt("G3Sarjor");
		
		
		// These lookups must succeed before the first Update, which calls into Dukkan and Mahluk
		// every frame.
		LVL = FindObjectOfType<LevelManageri>();
		LVL.SpawnEdebilir = true;
		
		Dukkan = FindObjectOfType<DukkanGM>();
		
		Mahluk = FindObjectOfType<MahlukAnaKontrol>();

		SilahNisangah = GameObject.FindGameObjectWithTag("OdakSilah");

		Invoke("SilahAyariTamam", 2f);
	}
	
	/// <summary>
	/// Rewrites wave, shop points and several purchase keys to starting values. The live fields of
	/// the session are left untouched, so a later Kaydet writes MagazaPoint and Wave from them
	/// again.
	/// </summary>
	public void HileciOrospuEvladi(){
		ObscuredPrefs.SetInt("Wave", 1);
		ObscuredPrefs.SetInt("MagazaPoint", 0);
		ObscuredPrefs.SetInt("3Hak", 0);
		ObscuredPrefs.SetInt("Giyilen", 1);
		ObscuredPrefs.SetInt("Urun", 1);
	}
	
	void SilahAyariTamam(){
		SilahAyariCekti = true;
	}


	void Update () {

		MagazaOlenKurtLabel.text = "" + OlenKurtMagazaPoint;
		
		UltiUI.fillAmount = UltiPuani;

		if(Mahluk.Silahli){SilahNisangah.SetActive(true);
		}else{SilahNisangah.SetActive(false);}



		// BombaLevel comes from purchase flags Urun105, Urun106 and Urun107: 1,0,0 gives 0, 1,1,0
		// gives 1 and 1,1,1 gives 2. Any other combination keeps the previous value.
		if(ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 0 & ObscuredPrefs.GetInt("Urun107") == 0){BombaLevel = 0; Debug.Log ("Level0");
		}else if(ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 0){BombaLevel = 1; Debug.Log ("Level1");
		}else if(ObscuredPrefs.GetInt("Urun105") == 1 && ObscuredPrefs.GetInt("Urun106") == 1 & ObscuredPrefs.GetInt("Urun107") == 1){BombaLevel = 2;}

		if(UltiPuani > 1f){
			UltiPuani = 1f;
		}
		if(UltiPuani < 0){
			UltiPuani = 0;
		}


		// A full bar unlocks the attack and fades the button in; it does this on every frame the
		// bar stays full and the attack is inactive.
		if(UltiPuani > 0.99f && !UltiAktif16){ 
			UltiAcabilir = true;
			UltiBtnAlpha.PlayForward();
		}
		if(UltiPuani < 0.01f && UltiAktif16){ 
			UltiAktif16 = false;
			UltiAcabilir = false;
		}


		// Out of a boss fight the bar drains at 1/6 per second, so a full bar lasts about 5.9 s
		// before it falls under 0.01. In a boss fight it drains at 5 per second, which takes about
		// 0.2 s.
		if(UltiAcabilir && UltiAktif16 && !BossFight){
			UltiPuani -= Time.deltaTime / 6;
		}else if(UltiAcabilir && UltiAktif16 && BossFight){
			UltiPuani -= Time.deltaTime * 5;
		}

		// Labels are only written for positive values, so a zero leaves the previous text in
		// place.
		if(OlenKurtMagazaPoint > 0){
			OlenKurtLabel.text = "" + OlenKurtMagazaPoint;
		}
		if(Level > 0 & OyunModum == 0){
			KurtSayaci.text = "" + Level;
		}
		if(Puan > 0 & OyunModum == 1){
			PuanCevresi.PlayForward();
			Puanlabel.text = "" + Puan.ToString("n0");
		}

		// The weapon matching SilahTuru is re-applied through the shop object on every unpaused
		// frame.
		if(SilahTuru == 0 && !Paused){
			Dukkan.KatanaSilah();
		}else if(SilahTuru == 3 && !Paused){
			Dukkan.CiftliTabanca();
		}else if(SilahTuru == 4 && !Paused){
			Dukkan.CiftliTufek();
		}else if(SilahTuru == 5 && !Paused){
			Dukkan.G3();
		}else if(SilahTuru == 1 && !Paused){
			Dukkan.Katana2();
		}else if(SilahTuru == 2 && !Paused){
			Dukkan.Katana3();
		}

		// Game over disables the camera script, closes the pause menu, and shows the death menu
		// that matches the mode.
		if(OyunBitti){
			RpgCam.enabled = false;
			PauseMenu.PlayReverse();
			
			PauseButon.SetActive(false);
			
			if(OyunModum != 1){
				OlumMenusu.PlayForward();
			}else if(OyunModum == 1){
				OlumMenusuSinirsiz.PlayForward();
			}
			
			if(!kaydetti){
				Kaydet();
			}
		}
	}
	
	/// <summary>
	/// Wave is saved only in mode 0, and the weapon only outside mode 1; points, HP counts and ammo
	/// are saved in every mode.
	/// </summary>
	public void Kaydet(){
		if(OyunModum == 0){
			ObscuredPrefs.SetInt("Wave", Level);
		}
		ObscuredPrefs.SetInt("MagazaPoint", OlenKurtMagazaPoint);
		ObscuredPrefs.SetInt("HP25", HP25);
		ObscuredPrefs.SetInt("HP50", HP50);
		
		ObscuredPrefs.SetInt("HP25Seri", 0);
		ObscuredPrefs.SetInt("HP50Seri", 0);
		
		if(OyunModum != 1){
			ObscuredPrefs.SetInt("SilahTuru", SilahTuru);
		}
		
		ObscuredPrefs.SetInt("TabancaSarjor", TabancaSarjorSayisi);
		ObscuredPrefs.SetInt("PompaliSarjor", PompaliSarjorSayisi);
		ObscuredPrefs.SetInt("G3Sarjor", G3SarjorSayisi);
		
		kaydetti = true;
	}
	
	/// <summary>
	/// Fires only when the game is running, no attack is active, the bar is full and the F16
	/// upgrade Urun105 is owned. Otherwise it shows a warning for 4 s.
	/// </summary>
	public void UltiF16(){
		if(!OyunBitti && !UltiAktif16 && UltiAcabilir && ObscuredPrefs.GetInt("Urun105") == 1){
			UltiBtnAlpha.PlayReverse();
			UltiAktif16 = true;
			Instantiate(Resources.Load ("Sesler/Ulti/_F16Sesi"), transform.position, Quaternion.identity);
		}else if(!UltiAcabilir){
			if(Localization.language == "Türkçe"){
				UyariLabel.GetComponent<UILabel>().text = "Yeşil'in F16 çağrısı için daha fazla düşman katletmelisin.";
			}else if(Localization.language == "English"){
				UyariLabel.GetComponent<UILabel>().text = "You need kill more enemies for green F16 call.";
			}

			UyariLabel.GetComponent<TweenAlpha>().PlayForward();
			Invoke ("UyariTemizle", 4f);
		}else if(ObscuredPrefs.GetInt("Urun105") == 0 && UltiAcabilir){
			if(Localization.language == "Türkçe"){
				UyariLabel.GetComponent<UILabel>().text = "Yeşil'in F16 çağrısı için Dükkandan yükseltme aktif etmen gerekiyor.";
			}else if(Localization.language == "English"){
				UyariLabel.GetComponent<UILabel>().text = "You need upgrade F16 Green call from Store for use this skill.";
			}

			UyariLabel.GetComponent<TweenAlpha>().PlayForward();
			Invoke ("UyariTemizle", 4f);
		}
	}
	
	/// <summary>
	/// Fades the warning out first and clears its text 0.25 s later, after the fade has had time to
	/// run.
	/// </summary>
	public void UyariTemizle(){
		UyariLabel.GetComponent<TweenAlpha>().PlayReverse();
		Invoke ("LabelSifirla", 0.25f);
	}

	void LabelSifirla(){
		UyariLabel.GetComponent<UILabel>().text = string.Empty;
	}
	
	/// <summary>
	/// Each kill adds shop points by level bracket: Level 12 is in the 10–14 bracket and gives +3,
	/// while Level 30 and above gives +8. In endless mode it also lowers the spawner's live count.
	/// </summary>
	public void KurtOlduruldu(){
		OlenKurt ++;

		if(OyunModum == 1){
			GetComponent<SinirsizModSpawner>().SpawnedKurt--;
		}
		
		if(Level < 5){
			OlenKurtMagazaPoint++;
		}else if(Level >= 5 && Level < 10){
			OlenKurtMagazaPoint += 2;
		}else if(Level >= 10 && Level < 15){
			OlenKurtMagazaPoint += 3;
		}else if(Level >= 15 && Level < 20){
			OlenKurtMagazaPoint += 4;
		}else if(Level >= 20 && Level < 25){
			OlenKurtMagazaPoint += 5;
		}else if(Level >= 25 && Level < 30){
			OlenKurtMagazaPoint += 6;
		}else if(Level >= 30){
			OlenKurtMagazaPoint += 8;
		}
		
		OlenKurtTemp ++;
		
		TempKurtLesParcaSpawn ++;

	}

	/// <summary>
	/// Each boss method follows the same pattern with a larger reward. It resets the per-wave
	/// counters, advances Level by one, ends the boss fight, marks the boss as beaten and saves at
	/// once.
	/// </summary>
	public void BossOlduruldu_1(){
		
		OlenKurtMagazaPoint += 50;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS1", 1);
		
		Kaydet();
	}
	
	public void BossOlduruldu_2(){
		
		OlenKurtMagazaPoint += 100;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS2", 1);
		// Beating the second boss also unlocks the Seri mode flag and plays its announcement.
		ObscuredPrefs.SetInt("SeriMod", 1);
		SeriMod.PlayForward();

		
		Kaydet();
	}
	
	public void BossOlduruldu_3(){
		
		OlenKurtMagazaPoint += 150;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS3", 1);
		
		Kaydet();
	}
	
	public void BossOlduruldu_4(){
		
		OlenKurtMagazaPoint += 200;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS4", 1);
		
		Kaydet();
	}
	
	public void BossOlduruldu_5(){
		
		OlenKurtMagazaPoint += 250;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS5", 1);
		
		Kaydet();
	}
	
	public void BossOlduruldu_6(){
		
		OlenKurtMagazaPoint += 300;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS6", 1);
		
		Kaydet();
	}
	
	public void BossOlduruldu_7(){
		
		OlenKurtMagazaPoint += 400;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS7", 1);
		
		Kaydet();
	}
	
	public void BossOlduruldu_8(){
		
		OlenKurtMagazaPoint += 500;
		TempKurtLesParcaSpawn += 1;
		OlenKurtTemp = 0;
		SpawnedKurtTemp = 0;
		Level += 1;
		BossFight = false;

		ObscuredPrefs.SetInt("BOSS8", 1);
		
		Kaydet();
	}

	/// <summary>
	/// Toggles between frozen time with muted audio and the camera script off, and normal time with
	/// sound and camera restored.
	/// </summary>
	public void Pause(){
		if(!Paused){
			Paused = true;
			Time.timeScale = 0;
			PauseMenu.PlayForward();
			RpgCam.enabled = false;
			
			PauseCizgi.text = ">";
			
			AudioListener.pause = true;
			
		}else if(Paused){
			Paused = false;
			Time.timeScale = 1;
			PauseMenu.PlayReverse();
			RpgCam.enabled = true;
			

			PauseCizgi.text = "||";
			
			AudioListener.pause = false;
		}
	}
	
	
	/// <summary>
	/// Toggles the shop panel and its camera together, with DukkanAcik tracking the state.
	/// </summary>
	public void DukkanCamAC(){
		if(!DukkanAcik){
			DukkanTween.PlayForward();
			DukkanCam.enabled = true;
			DukkanAcik = true;
		}else if(DukkanAcik){
			DukkanCam.enabled = false;
			DukkanTween.PlayReverse();
			DukkanAcik = false;
		}

	}


	/// <summary>
	/// timeScale persists across scene loads, so it is reset first; otherwise a restart from the
	/// pause menu would load frozen.
	/// </summary>
	public void Restart(){
		Time.timeScale = 1.0f;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Saves before leaving so that points and wave survive, then restores normal time for the menu
	/// scene.
	/// </summary>
	public void AnaMenuCik(){
		
		Kaydet();
		Time.timeScale = 1.0f;
		
		Application.LoadLevel("AnaMenu");

		Debug.Log("Ana menu");
	}
}
