/*
 * Main menu. It toggles the language between Turkish and English, unlocks series mode from an
 * inspector value or the saved "SeriMod" value, and loads scene "Oyun" or "Oyun2" after saving
 * "OyunModu" (0 for story, 1 for series).
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MenuManager : MonoBehaviour {
	public int SeriAcik;
	public GameObject SeriKilit;
	public BoxCollider SeriBox;
	public UILabel SeriLabl;
	public int Dil;
	public GameObject TR;
	public GameObject EN;
	public TweenAlpha UyariGrupSeriKapali;
	public TweenAlpha UyariGrupSeriAcik;
	// Use this for initialization
	void Start () {
		// An inspector value of 1 forces series mode open. Any other value is replaced by the
		// saved "SeriMod" value.
		if(SeriAcik == 1)
		{
		SeriAcik = 1;
		}
		else
		{
		SeriAcik = ObscuredPrefs.GetInt("SeriMod");
		}
		if(Dil == 0)
		{
		Localization.language = "Türkçe";
		// The object for the language not in use is the one shown, so it serves as the switch to
		// the other language.
		EN.SetActive(true);
		TR.SetActive(false);
		}
		else
		{
		Localization.language = "English";
		TR.SetActive(true);
		EN.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so unlocking at runtime removes the lock and enables the series
		// button.
		if(SeriAcik == 1)
		{
		Destroy(SeriKilit);
		SeriBox.enabled = true;
		SeriLabl.color = Color.white;
		}
	}
	
	public void DilDegis()
	{
		if(Dil == 0)
		{
		Dil = 1;
		Localization.language = "English";
		EN.SetActive(false);
		TR.SetActive(true);
		}
		else if(Dil == 1)
		{
		Dil = 0;
		Localization.language = "Türkçe";
		TR.SetActive(false);
		EN.SetActive(true);
		}
	}
	public void HikayeModu()
	{
		// The load is delayed 0.3 s so the mode is saved and the scene changes after the press.
		Invoke("HikayeModYukle",0.3f);
	}
	void HikayeModYukle()
	{
	ObscuredPrefs.SetInt("OyunModu",0);
	Application.LoadLevel("Oyun");
	}
	/// <summary>
	/// Ignored unless series mode is unlocked.
	/// </summary>
	public void SeriModu()
	{
		if(SeriAcik == 1)
		Invoke("SeriModYukle",0.25f);
	}
	void SeriModYukle()
	{
	ObscuredPrefs.SetInt("OyunModu",1);
	Application.LoadLevel("Oyun");
	}
	
	public void HikayeModu2()
	{
		Invoke("HikayeModYukle2",0.3f);
	}
	void HikayeModYukle2()
	{
	ObscuredPrefs.SetInt("OyunModu",0);
	Application.LoadLevel("Oyun2");
	}
	public void SeriModu2()
	{
		if(SeriAcik == 1)
		Invoke("SeriModYukle2",0.25f);
	}
	void SeriModYukle2()
	{
	ObscuredPrefs.SetInt("OyunModu",1);
	Application.LoadLevel("Oyun2");
	}
	
	public void Cikis()
	{
	Application.Quit();
	}
}
