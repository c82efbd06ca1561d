/*
 * Runs an in-game shop. The selected item ID and price are public fields that drive the UI every
 * frame. Button handlers spend OyunMenejeri's OlenKurtMagazaPoint to buy outfits, health items,
 * tiered items and weapons. Ownership is stored in ObscuredPrefs under "Urun" plus the ID, where 1
 * means owned, so Update, SatinAl and CephaneAl all read the keys that SatinAl writes. The ID
 * range decides the behaviour: below 100 are outfits indexing Kiyafetler, 100 and 101 are
 * repeatable health items, 105 to 107 unlock in order, 120 to 122 are guns with ammo, and 123 to
 * 125 are swords.
 */
using UnityEngine;

public class DukkanGM : MonoBehaviour {

	public GameObject MahlukGercekVucut;
	/// <summary>
	/// Selected item ID. Its range, not a lookup table, decides how Update, SatinAl and CephaneAl
	/// treat it.
	/// </summary>
	public int SecilenID;
	/// <summary>
	/// Price in OlenKurtMagazaPoint. SatinAl sets it to 0 after an outfit or an item above 107 is
	/// bought, so Update then plays the price tweens forward.
	/// </summary>
	public int SeciliFiyat;
	public UILabel FiyatGosterge;
	public UIButton SatinAlTusu;
	public UILabel SatinAlLabel;
	public GameObject YetersizLes;
	/// <summary>
	/// Indexed both by outfit ID and by the "Giyilen" pref, so it needs an entry for every outfit
	/// ID that can be selected.
	/// </summary>
	public Texture[] Kiyafetler;
	public GameObject MahlukShop;
	public GameObject ShopKatana;
	public GameObject ShopTabanca_1;
	public GameObject ShopTabanca_2;
	public Renderer MahlukMagazaRend;
	public TweenAlpha SahipsinAlpha;
	public TweenAlpha FiyatAlpha;
	public TweenAlpha DukkanAciklama;
	public UILabel ItemAdi;
	public UILabel ItemAciklamasi;
	public TweenAlpha MuhimmatMenusu;
	public UILabel MuhimmatFiyat;
	public UILabel MevcutMuhimmat;
	/// <summary>
	/// Found in Start. It holds the point balance, magazine counts, health items and weapon state
	/// that every method here reads or changes.
	/// </summary>
	private OyunMenejeri GM;
	/// <summary>
	/// Label colour used once an owned item can be used.
	/// </summary>
	public Color32 RenkKullan;
	public GameObject Kilic;
	public Mesh Kilic1Mesh;
	public Mesh Kilic2Mesh;
	public Mesh Kilic3Mesh;
	public Material Kilic1Mat;
	public Material Kilic2Mat;
	public Material Kilic3Mat;
	public GameObject Tabanca_1;
	public GameObject Tabanca_2;
	public GameObject Tufek_1;
	public GameObject Tufek_2;
	public GameObject G3Silah;
	public TweenAlpha TabancaIkaz;
	public TweenAlpha PompaliIkaz;
	public TweenAlpha G3Ikaz;
	
	// Use this for initialization
	void Start () {
		// GM and the tagged body must be found before anything else runs. The outfit saved under
		// "Giyilen" is then put on both the shop preview and the real body, so the last worn
		// outfit shows in both places.
		GM = FindObjectOfType<OyunMenejeri>();
		MahlukGercekVucut = GameObject.FindGameObjectWithTag("GiyiebilirVucut");
		MahlukMagazaRend.material.mainTexture = Kiyafetler[CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Giyilen")];
		MahlukGercekVucut.GetComponent<Renderer>().material.mainTexture = Kiyafetler[CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Giyilen")];

	}

	/// <summary>
	/// Sets the "Muhimmat" bool on the shop preview's Animator. AnimMuhimmatKapat clears it again.
	/// </summary>
	public void AnimMuhimmat()
	{
		MahlukShop.GetComponent<Animator>().SetBool("Muhimmat", true);
	}
	public void AnimMuhimmatKapat()
	{
		MahlukShop.GetComponent<Animator>().SetBool("Muhimmat", false);
	}
	// Update is called once per frame
	void Update () {

		// Polled every frame. The ammo panel is shown only for IDs 120 to 122, and each shows its
		// own magazine price and the current count taken from GM.
		if(SecilenID >= 120 && SecilenID <= 122)
		{
			if(SecilenID == 120)
			{
				MuhimmatFiyat.text = "x 2";
				MevcutMuhimmat.text = "" + GM.TabancaSarjorSayisi;
			}else if(SecilenID == 121)
			{
				MuhimmatFiyat.text = "x 3";
				MevcutMuhimmat.text = "" + GM.PompaliSarjorSayisi;
			}else if(SecilenID == 122)
			{
				MuhimmatFiyat.text = "x 5";
				MevcutMuhimmat.text = "" + GM.G3SarjorSayisi;
			}

			// Plays forward on every frame while a gun is selected. Any other ID plays it in
			// reverse.
			MuhimmatMenusu.PlayForward();

		}else
		{
			MuhimmatMenusu.PlayReverse();
		}

		// A positive price shows "x N", and the price and owned tweens reverse only when the item
		// is also unowned. A price of 0 plays both tweens forward.
		if(SeciliFiyat > 0)
		{
			FiyatGosterge.text = "x " + SeciliFiyat;
			
			if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 0)
			{
				FiyatAlpha.PlayReverse();
				SahipsinAlpha.PlayReverse();
			}
		}else
		{
			FiyatAlpha.PlayForward();
			SahipsinAlpha.PlayForward();
		}

		// The buy label text depends on Localization.language. For any language other than the two
		// checked, the text keeps its previous value, while the colour, effect and button state
		// still change.
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 0)
		{
			if(Localization.language == "Türkçe")
			{
				SatinAlLabel.text = "SATIN AL";
			}
			
			if(Localization.language == "English")
			{
				SatinAlLabel.text = "BUY";
			}
			
			SatinAlLabel.color = Color.black;
			SatinAlLabel.effectStyle = UILabel.Effect.None;
			SatinAlTusu.GetComponent<TweenAlpha>().PlayReverse();
			SatinAlTusu.GetComponent<BoxCollider>().enabled = true;
		}else if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 1 && SecilenID < 105 || SecilenID > 119)
		{
			if(Localization.language == "Türkçe")
			{
				SatinAlLabel.text = "KULLAN";
			}
			
			if(Localization.language == "English")
			{
				SatinAlLabel.text = "WEAR";
			}
			
			SatinAlLabel.color = RenkKullan;
			SatinAlLabel.effectStyle = UILabel.Effect.Outline;
			SatinAlTusu.GetComponent<TweenAlpha>().PlayReverse();
			SatinAlTusu.GetComponent<BoxCollider>().enabled = true;
		}else if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 1 && SecilenID > 105 || SecilenID < 123)
		{
			SatinAlTusu.GetComponent<BoxCollider>().enabled = false;
			SatinAlTusu.GetComponent<TweenAlpha>().PlayForward();
		}

		// Example: with 4 points, a price of 6 and an unowned item, the button component is
		// disabled and YetersizLes is shown. With 6 or more points it is enabled and YetersizLes
		// is hidden. An owned item with too few points matches neither branch, so both keep their
		// last state.
		if(GM.OlenKurtMagazaPoint < SeciliFiyat && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 0)
		{
			SatinAlTusu.enabled = false;
			YetersizLes.SetActive(true);
		}else if(GM.OlenKurtMagazaPoint == SeciliFiyat || GM.OlenKurtMagazaPoint > SeciliFiyat)
		{
			SatinAlTusu.enabled = true;
			YetersizLes.SetActive(false);
		}
	}

	/// <summary>
	/// Preview only. It sets the shop model's texture without buying or saving anything. IDs of 100
	/// and above leave the texture unchanged.
	/// </summary>
	public void KiyafetGuncelle()
	{
		if(SecilenID < 100)
		{
			MahlukMagazaRend.material.mainTexture = Kiyafetler[SecilenID];
		}
	}

	/// <summary>
	/// One button both buys and uses. The purchase branches set the "Urun" key to 1, and the equip
	/// checks at the end read that key again, so a newly bought outfit or weapon is equipped in the
	/// same call.
	/// </summary>
	public void SatinAl()
	{
		// Example: outfit 3, price 10, 15 points. Points drop to 5, Urun3 becomes 1 and
		// SeciliFiyat becomes 0. The equip step below then puts Kiyafetler[3] on the body.
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 0 && (SecilenID < 100 || SecilenID > 107))
		{
			if(GM.OlenKurtMagazaPoint == SeciliFiyat || GM.OlenKurtMagazaPoint > SeciliFiyat)
			{
				GM.OlenKurtMagazaPoint -= SeciliFiyat;
				SeciliFiyat = 0;
				
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Urun" + SecilenID, 1);
				
				FiyatAlpha.PlayForward();
				SahipsinAlpha.PlayForward();
			}
		}else if(SecilenID == 100 || SecilenID == 101)
		{
			if(GM.OlenKurtMagazaPoint == SeciliFiyat || GM.OlenKurtMagazaPoint > SeciliFiyat)
			{
				GM.OlenKurtMagazaPoint -= SeciliFiyat;
				if(SecilenID == 100)
				{
					GM.HP25 += 1;
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("HP25", GM.HP25);
				}else if(SecilenID == 101)
				{
					GM.HP50 += 1;
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("HP50", GM.HP50);
				}
			}
		}else if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 0 &&(GM.OlenKurtMagazaPoint == SeciliFiyat || (GM.OlenKurtMagazaPoint > SeciliFiyat && (SecilenID > 105 || SecilenID < 107))))
		{
			// IDs 105 to 107 unlock in sequence. 105 needs neither 106 nor 107, 106 needs 105, and
			// 107 needs both 105 and 106. Each also requires its own key to still be 0.
			if(SecilenID == 105 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun106") == 0 & CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun107") == 0)
			{
				GM.OlenKurtMagazaPoint -= SeciliFiyat;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Urun" + SecilenID, 1);
				
				FiyatAlpha.PlayForward();
				SahipsinAlpha.PlayForward();
			}else if(SecilenID == 106 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun105") == 1 &&CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun106") == 0 & CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun107") == 0)
			{
				GM.OlenKurtMagazaPoint -= SeciliFiyat;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Urun" + SecilenID, 1);
				
				FiyatAlpha.PlayForward();
				SahipsinAlpha.PlayForward();
			}else if(SecilenID == 107 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun105") == 1 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun106") == 1 &CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun107") == 0)
			{
				GM.OlenKurtMagazaPoint -= SeciliFiyat;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Urun" + SecilenID, 1);
				
				FiyatAlpha.PlayForward();
				SahipsinAlpha.PlayForward();
			}
		}
		
		// Equip step. An owned outfit goes on the real body and is saved as "Giyilen". An owned ID
		// from 120 to 125 calls its matching weapon method.
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 1 && SecilenID < 100)
		{
			MahlukGercekVucut.GetComponent<Renderer>().material.mainTexture = Kiyafetler[SecilenID];
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Giyilen", SecilenID);
			Debug.Log("Giydim");			
		}else if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 1 && SecilenID >= 120 && SecilenID <= 125)
		{
			if(SecilenID == 123)
			{
				KatanaSilah();
			}else if(SecilenID == 120)
			{
				CiftliTabanca();
			}else if(SecilenID == 121)
			{
				CiftliTufek();
			}else if(SecilenID == 122)
			{
				G3();
			}else if(SecilenID == 124)
			{
				Katana2();
			}else if(SecilenID == 125)
			{
				Katana3();
			}
		}

	}

	/// <summary>
	/// Buys one magazine for an owned gun and saves the new count. The point check and the
	/// deduction are set per gun. For example, ID 120 with at least 5 points takes 2 points and
	/// adds one to TabancaSarjorSayisi.
	/// </summary>
	public void CephaneAl()
	{
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + SecilenID) == 1 && SecilenID >= 120 && SecilenID <= 125)
		{
			if(SecilenID == 120 && GM.OlenKurtMagazaPoint >= 5)
			{
				GM.OlenKurtMagazaPoint -= 2;
				GM.TabancaSarjorSayisi += 1;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TabancaSarjor", GM.TabancaSarjorSayisi);
			}else if(SecilenID == 121 && GM.OlenKurtMagazaPoint >= 10)
			{
				GM.OlenKurtMagazaPoint -= 3;
				GM.PompaliSarjorSayisi += 1;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("PompaliSarjor", GM.PompaliSarjorSayisi);
			}else if(SecilenID == 122 && GM.OlenKurtMagazaPoint >= 14)
			{
				GM.OlenKurtMagazaPoint -= 5;
				GM.G3SarjorSayisi += 1;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("G3Sarjor", GM.G3SarjorSayisi);
			}
		}
	}

	/// <summary>
	/// Every equip method follows the same pattern. It shows one in-game weapon and its shop copy
	/// and hides the rest, sets the "G3" and "Tabanca" bools, and stores a SilahTuru code. The
	/// codes are 0, 1 and 2 for the three swords, 3 for CiftliTabanca, 4 for CiftliTufek and 5 for
	/// G3. The mesh and material are set on both Kilic and ShopKatana so the two match.
	/// </summary>
	public void KatanaSilah()
	{
		Kilic.GetComponent<MeshFilter>().mesh = Kilic1Mesh;
		Kilic.GetComponent<Renderer>().material = Kilic1Mat;
		Kilic.SetActive(true);
		Tabanca_1.SetActive(false);
		Tabanca_2.SetActive(false);
		Tufek_2.SetActive(false);
		Tufek_1.SetActive(false);
		G3Silah.SetActive(false);
		ShopKatana.SetActive(true);
		ShopKatana.GetComponent<MeshFilter>().mesh = Kilic1Mesh;
		ShopKatana.GetComponent<Renderer>().material = Kilic1Mat;
		ShopTabanca_1.SetActive(false);
		ShopTabanca_2.SetActive(false);
		// Both GM.Mahluk and MahlukShop get the same bools, which keeps the in-game creature and
		// the shop preview in the same pose.
		GM.Mahluk.GetComponent<Animator>().SetBool("G3", false);
		MahlukShop.GetComponent<Animator>().SetBool("G3", false);
		GM.Mahluk.GetComponent<Animator>().SetBool("Tabanca", false);
		MahlukShop.GetComponent<Animator>().SetBool("Tabanca", false);
		GM.SilahTuru = 0;
		// This is the only equip method that skips saving SilahTuru, and it does so when
		// GM.OyunModum is 1. The other methods always save it.
		if(GM.OyunModum != 1)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SilahTuru", GM.SilahTuru);
		}
		GM.Mahluk.Silahli = false;
	}

	/// <summary>
	/// Sets "Tabanca" on and "G3" off, reverses the PompaliIkaz and G3Ikaz tweens, saves SilahTuru
	/// 3 and marks the creature Silahli.
	/// </summary>
	public void CiftliTabanca()
	{
		Kilic.SetActive(false);
		Tabanca_1.SetActive(true);
		Tabanca_2.SetActive(true);
		Tufek_2.SetActive(false);
		Tufek_1.SetActive(false);
		G3Silah.SetActive(false);
		ShopKatana.SetActive(false);
		ShopTabanca_1.SetActive(true);
		ShopTabanca_2.SetActive(true);
		PompaliIkaz.PlayReverse();
		G3Ikaz.PlayReverse();
		GM.Mahluk.GetComponent<Animator>().SetBool("G3", false);
		MahlukShop.GetComponent<Animator>().SetBool("G3", false);
		GM.Mahluk.GetComponent<Animator>().SetBool("Tabanca", true);
		MahlukShop.GetComponent<Animator>().SetBool("Tabanca", true);
		GM.SilahTuru = 3;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SilahTuru", GM.SilahTuru);
		GM.Mahluk.Silahli = true;
		Debug.Log("Tabanca");
	}

	/// <summary>
	/// Uses the same "Tabanca" animator pose as CiftliTabanca but saves SilahTuru 4. All shop
	/// preview weapon objects are turned off for this gun.
	/// </summary>
	public void CiftliTufek()
	{
		Kilic.SetActive(false);
		Tabanca_1.SetActive(false);
		Tabanca_2.SetActive(false);
		G3Silah.SetActive(false);
		ShopKatana.SetActive(false);
		ShopTabanca_1.SetActive(false);
		ShopTabanca_2.SetActive(false);
		TabancaIkaz.PlayReverse();
		G3Ikaz.PlayReverse();
		Tufek_2.SetActive(true);
		Tufek_1.SetActive(true);
		G3Ikaz.PlayReverse();
		TabancaIkaz.PlayReverse();
		GM.Mahluk.GetComponent<Animator>().SetBool("G3", false);
		MahlukShop.GetComponent<Animator>().SetBool("G3", false);
		GM.Mahluk.GetComponent<Animator>().SetBool("Tabanca", true);
		MahlukShop.GetComponent<Animator>().SetBool("Tabanca", true);
		GM.SilahTuru = 4;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SilahTuru", GM.SilahTuru);
		GM.Mahluk.Silahli = true;
		Debug.Log("Tüfek");
	}

	/// <summary>
	/// The only equip method that sets "G3" on and "Tabanca" off. It hides every shop preview
	/// weapon and saves SilahTuru 5.
	/// </summary>
	public void G3()
	{
		Kilic.SetActive(false);
		Tabanca_1.SetActive(false);
		Tabanca_2.SetActive(false);
		ShopKatana.SetActive(false);
		ShopTabanca_1.SetActive(false);
		ShopTabanca_2.SetActive(false);
		Tufek_2.SetActive(false);
		Tufek_1.SetActive(false);
		G3Silah.SetActive(true);
		PompaliIkaz.PlayReverse();
		TabancaIkaz.PlayReverse();
		GM.Mahluk.GetComponent<Animator>().SetBool("Tabanca", false);
		MahlukShop.GetComponent<Animator>().SetBool("Tabanca", false);
		GM.Mahluk.GetComponent<Animator>().SetBool("G3", true);
		MahlukShop.GetComponent<Animator>().SetBool("G3", true);
		GM.SilahTuru = 5;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SilahTuru", GM.SilahTuru);
		GM.Mahluk.Silahli = true;
		Debug.Log("G3");
	}

	/// <summary>
	/// Same steps as KatanaSilah but with the second mesh and material, and it saves SilahTuru 1.
	/// Silahli stays false, as it does for every sword.
	/// </summary>
	public void Katana2()
	{
		Kilic.GetComponent<MeshFilter>().mesh = Kilic2Mesh;
		Kilic.GetComponent<Renderer>().material = Kilic2Mat;
		Kilic.SetActive(true);
		Tabanca_1.SetActive(false);
		Tabanca_2.SetActive(false);
		Tufek_2.SetActive(false);
		Tufek_1.SetActive(false);
		G3Silah.SetActive(false);
		ShopKatana.SetActive(true);
		ShopKatana.GetComponent<MeshFilter>().mesh = Kilic2Mesh;
		ShopKatana.GetComponent<Renderer>().material = Kilic2Mat;
		ShopTabanca_1.SetActive(false);
		ShopTabanca_2.SetActive(false);
		GM.Mahluk.GetComponent<Animator>().SetBool("G3", false);
		MahlukShop.GetComponent<Animator>().SetBool("G3", false);
		GM.Mahluk.GetComponent<Animator>().SetBool("Tabanca", false);
		MahlukShop.GetComponent<Animator>().SetBool("Tabanca", false);
		GM.SilahTuru = 1;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SilahTuru", GM.SilahTuru);
		GM.Mahluk.Silahli = false;
	}

	/// <summary>
	/// Same steps as KatanaSilah but with the third mesh and material, and it saves SilahTuru 2.
	/// </summary>
	public void Katana3()
	{
		Kilic.GetComponent<MeshFilter>().mesh = Kilic3Mesh;
		Kilic.GetComponent<Renderer>().material = Kilic3Mat;
		Kilic.SetActive(true);
		Tabanca_1.SetActive(false);
		Tabanca_2.SetActive(false);
		Tufek_2.SetActive(false);
		Tufek_1.SetActive(false);
		G3Silah.SetActive(false);
		ShopKatana.SetActive(true);
		ShopKatana.GetComponent<MeshFilter>().mesh = Kilic3Mesh;
		ShopKatana.GetComponent<Renderer>().material = Kilic3Mat;
		ShopTabanca_1.SetActive(false);
		ShopTabanca_2.SetActive(false);
		GM.Mahluk.GetComponent<Animator>().SetBool("G3", false);
		MahlukShop.GetComponent<Animator>().SetBool("G3", false);
		GM.Mahluk.GetComponent<Animator>().SetBool("Tabanca", false);
		MahlukShop.GetComponent<Animator>().SetBool("Tabanca", false);
		GM.SilahTuru = 2;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SilahTuru", GM.SilahTuru);
		GM.Mahluk.Silahli = false;
	}
}
