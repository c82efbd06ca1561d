/*
 * Controls one of two paired guns. They take turns through SiraBende: on its turn, when
 * Mahluk.AtesEt is set, a gun fires a bullet, or clicks if empty, then passes the turn, clears
 * AtesEt and calls NisanSifirla 0.3 s later. Once both guns are empty, it ejects a shell after
 * 0.25 s. If GM.PompaliSarjorSayisi is at least 1, Degistirdim reloads after
 * GM.TufekorDegistirmeSuresi and saves the reduced count. The gun with Sag set also updates the
 * ammo label.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TufekKontrol : MonoBehaviour {
	private MahlukAnaKontrol Mahluk;
	private OyunMenejeri GM;
	private GameObject Anim;
	public TweenAlpha SilahSarjorIkaz;
	public TweenAlpha SilahSarjorDegisiyom;
	public GameObject SilahSarjorBos;
	public float CoolDown;
	public Transform MuzzlePoz;
	public Transform NamluPoz;
	public bool SiraBende;
	public bool Tekli;
	public bool Sag;
	public Rigidbody Kursun;
	public float KursunHizi = 31;
	private GameObject GOM;
	public TufekKontrol DigerSilah;
	public int SarjorBuyuklugu;
	public int MevcutSarjorMermisi;
	public Transform KovanCikisi;
	public Transform SarjorBosaltmaYeri;
	private bool Degistiriyor;
	private bool TakviyeliDegistiriyor;
	private bool SarjorDisarda;
	public UILabel KursunGostergesi;
	private int KursunTempGosterge;
	public TweenRotation SawedAc1;
	public bool SarjorumBos;
	// Use this for initialization
	void Start () {
		// Each gun starts fully loaded.
		MevcutSarjorMermisi = SarjorBuyuklugu;
		Mahluk = FindObjectOfType<MahlukAnaKontrol>();
		GM = FindObjectOfType<OyunMenejeri>();
		Anim = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Sag == true)
		{
		if(Mahluk.Silahli == true)
		{
		KursunGostergesi.enabled = true;
		}
		else
		{
		KursunGostergesi.enabled = false;
		}
		
		// The label reads spare count and then loaded total, so 3 spare with 1 and 0 loaded gives
		// "3/1".
		KursunTempGosterge = MevcutSarjorMermisi + DigerSilah.MevcutSarjorMermisi;
		
		KursunGostergesi.text = GM.PompaliSarjorSayisi + "/" + KursunTempGosterge;
		}
		
		
		// Set only on reaching 0 and cleared only by Degistirdim, so reloading starts only when
		// both guns are empty.
		if(MevcutSarjorMermisi == 0)
		{
		SarjorumBos = true;
		}
		
		// Starts the reload later if the shell was ejected while no spare was left.
		// TakviyeliDegistiriyor stops this from scheduling again every frame.
		if(MevcutSarjorMermisi <= 0 && SarjorumBos == true && DigerSilah.SarjorumBos == true && SarjorDisarda == true && GM.PompaliSarjorSayisi >= 1 && TakviyeliDegistiriyor == false)
		{
		Invoke("Degistirdim",GM.TufekorDegistirmeSuresi);
		TakviyeliDegistiriyor = true;
		SilahSarjorBos.SetActive(false);
		SilahSarjorIkaz.PlayForward();
		SilahSarjorDegisiyom.PlayForward();
		SawedAc1.PlayForward();
		}
		
		// Degistiriyor blocks repeated ejects until Degistirdim clears it.
		if(MevcutSarjorMermisi <= 0 && SarjorumBos == true && DigerSilah.SarjorumBos == true && Degistiriyor == false && SarjorDisarda == false)
		{
		Invoke("SarjorCikar",0.25f);
		SilahSarjorIkaz.PlayForward();
		SilahSarjorBos.SetActive(true);
		Degistiriyor = true;
		SawedAc1.PlayForward();
		}
		else if(Mahluk.AtesEt == true && SiraBende == true && Tekli == true && MevcutSarjorMermisi >= 1)//TABANCA
		{
		GameObject Mz = Instantiate(Resources.Load("Prefabler/_SawedOffMuzzle")) as GameObject;
		Mz.transform.position = MuzzlePoz.position;
		Mz.transform.rotation = MuzzlePoz.rotation;
		GOM = Mz;
		
		Ates();
		Invoke("NisanSifir", 0.3f);
		SiraBende = false;
		DigerSilah.SiraBende = true;
		Mahluk.AtesEt = false;
		}
		else if(Mahluk.AtesEt == true && SiraBende == true && Tekli == true && MevcutSarjorMermisi <= 0)//TABANCA BOŞ
		{
		Instantiate(Resources.Load("Sesler/Mahluk/_TabancaBos"));
		Invoke("NisanSifir", 0.3f);
		SiraBende = false;
		DigerSilah.SiraBende = true;
		Mahluk.AtesEt = false;
		}
			
		// Keeps the muzzle flash attached to the muzzle while it exists.
		if(GOM != null)
		{
		GOM.transform.position = MuzzlePoz.position;
		GOM.transform.rotation = MuzzlePoz.rotation;
		}
	}
	
	void SarjorCikar()
	{
	GameObject SsSarjorB = Instantiate(Resources.Load("Prefabler/Mahluk/_SawedOffKovan")) as GameObject;
	SsSarjorB.transform.position = SarjorBosaltmaYeri.position;
	SsSarjorB.transform.rotation = SarjorBosaltmaYeri.rotation;
	
	Instantiate(Resources.Load("Sesler/Mahluk/_TabancaSarjorAt"));
	SarjorDisarda = true;
		// With no spare, it only shows the empty warning, and the path in Update retries once a
		// spare appears.
		if(GM.PompaliSarjorSayisi >= 1)
		{
		Invoke("Degistirdim",GM.TufekorDegistirmeSuresi);
		SilahSarjorBos.SetActive(false);
		SilahSarjorIkaz.PlayForward();
		SilahSarjorDegisiyom.PlayForward();
		}
		else
		{
		SilahSarjorIkaz.PlayForward();
		SilahSarjorBos.SetActive(true);
		}
	}
		
	void Degistirdim()
	{
	// Rechecks the count, since it may have changed during the delay. Both flags reset either way
	// so the reload can be retried.
	if(GM.PompaliSarjorSayisi >= 1 && SarjorDisarda == true)
	{
	SarjorumBos = false;
	GM.PompaliSarjorSayisi -= 1;
	MevcutSarjorMermisi = SarjorBuyuklugu;
	ObscuredPrefs.SetInt("PompaliSarjor",GM.PompaliSarjorSayisi);
	Instantiate(Resources.Load("Sesler/Mahluk/_TabancaSarjorTak"));
	SarjorDisarda = false;
	SilahSarjorBos.SetActive(false);
	SilahSarjorIkaz.PlayReverse();
	SilahSarjorDegisiyom.PlayReverse();
	SawedAc1.PlayReverse();
	}
	Degistiriyor = false;
	TakviyeliDegistiriyor = false;
	}
	
	void NisanSifir()
	{
	Mahluk.NisanSifirla();
	}
	
	void Ates()
	{
	MevcutSarjorMermisi -= 1;
	Rigidbody TabancaK = Instantiate(Kursun,NamluPoz.transform.position,NamluPoz.transform.rotation) as Rigidbody;
	// The bullet moves along the barrel's forward axis at KursunHizi units per second (31 by
	// default).
	TabancaK.velocity = NamluPoz.transform.forward * KursunHizi;
	}
}
