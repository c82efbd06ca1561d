/*
 * Runs one shop item button. Each frame it reads the stored "Urun"+ID purchase flag and, when that
 * flag is 1 and Kilit is assigned, zeroes the price and hides the lock. It turns green while it is
 * the shop's selected item, moves the shared worn and equipped marker objects onto itself when its
 * ID matches, and while selected writes its name and description into the shop panel. OnClick
 * makes it the selected item, hands its ID and price to DukkanGM and calls KiyafetGuncelle.
 * DukkanGM.SecilenID is the shared state: an item that no longer matches it turns black and clears
 * its own SeciliBen.
 */
using UnityEngine;

public class DukkanItemSec : MonoBehaviour {
	DukkanGM Dukkan;
	OyunMenejeri GM;
	public bool SatinAlindi;
	public int ID;
	public int Fiyat;
	/// <summary>
	/// True from this item's click until DukkanGM.SecilenID holds another ID; Update then clears
	/// it, which also stops this item from writing to the description panel.
	/// </summary>
	public bool SeciliBen;
	/// <summary>
	/// A single marker object that is reparented and moved onto whichever item's ID equals the
	/// stored "Giyilen" value.
	/// </summary>
	public GameObject KullanionUyari;
	public GameObject KullanionUyariSilah;
	public GameObject Kilit;

	void Start () {
		// Update uses Dukkan on every frame and GM for the weapon checks, so the scene needs a
		// DukkanGM and an OyunMenejeri.
		Dukkan = FindObjectOfType<DukkanGM>();
		GM = FindObjectOfType<OyunMenejeri>();
	}

	void Update () {
		// Example: ID 105 reads the key "Urun105"; a value of 1 zeroes the price and hides the
		// lock, but only when Kilit is assigned.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + ID) == 1) {
			if(Kilit != null){
			Fiyat = 0;
			Kilit.SetActive(false);

			}
		}
	
		// Selection is exclusive through SecilenID: when another item is clicked, this one falls
		// into the second branch, turns black and drops SeciliBen.
		if (SeciliBen && Dukkan.SecilenID == ID) {
			GetComponent<UIButton>().defaultColor = Color.green;
		} else if (SeciliBen && Dukkan.SecilenID != ID) {
			GetComponent<UIButton>().defaultColor = Color.black;
			SeciliBen = false;
		}

		// The marker is reparented under this item and placed at its position, so it follows the
		// item from then on.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Giyilen") == ID) {
			KullanionUyari.transform.parent = gameObject.transform;
			KullanionUyari.transform.position = gameObject.transform.position;
		}

		// Weapon item IDs map to SilahTuru values: 120→3, 121→4, 122→5, 123→0, 124→1, 125→2. For
		// example, SilahTuru 0 puts the weapon marker on item 123.
		if (ID == 120 && GM.SilahTuru == 3) {
			KullanionUyariSilah.transform.parent = gameObject.transform;
			KullanionUyariSilah.transform.position = gameObject.transform.position;
		} else if (ID == 121 && GM.SilahTuru == 4) {
			KullanionUyariSilah.transform.parent = gameObject.transform;
			KullanionUyariSilah.transform.position = gameObject.transform.position;
		} else if (ID == 122 && GM.SilahTuru == 5) {
			KullanionUyariSilah.transform.parent = gameObject.transform;
			KullanionUyariSilah.transform.position = gameObject.transform.position;
		} else if (ID == 123 && GM.SilahTuru == 0) {
			KullanionUyariSilah.transform.parent = gameObject.transform;
			KullanionUyariSilah.transform.position = gameObject.transform.position;
		} else if (ID == 124 && GM.SilahTuru == 1) {
			KullanionUyariSilah.transform.parent = gameObject.transform;
			KullanionUyariSilah.transform.position = gameObject.transform.position;
		} else if (ID == 125 && GM.SilahTuru == 2) {
			KullanionUyariSilah.transform.parent = gameObject.transform;
			KullanionUyariSilah.transform.position = gameObject.transform.position;
		}

		// Runs on every frame while selected. IDs below 99 close the description panel and blank
		// both texts; IDs 100, 101, 105–107 and 120–125 fill the name and description and play the
		// panel forward. Any other ID (99, 102–104, 108–119 or above 125) leaves the panel as it
		// is.
		if (ID < 99 && SeciliBen) {

			Dukkan.DukkanAciklama.PlayReverse ();
			Dukkan.ItemAdi.text = "";
			Dukkan.ItemAciklamasi.text = "";
		} else if (ID == 100 && SeciliBen) {
			// Only an exact "English" gets the English text; any other language gets the Turkish
			// strings.
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "25% HP";
				Dukkan.ItemAciklamasi.text = "You can use this package for one time 25% HP";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "%25 SAĞLIK";
				Dukkan.ItemAciklamasi.text = "Tek kullanımlık %25 sağlık verir.";
				Dukkan.DukkanAciklama.PlayForward ();
			}

		} else if (ID == 101 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "50% HP";
				Dukkan.ItemAciklamasi.text = "You can use this package for one time 50% HP";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "%50 SAĞLIK";
				Dukkan.ItemAciklamasi.text = "Tek kullanımlık %50 sağlık verir.";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 105 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "MISSILE UNLOCK";
				Dukkan.ItemAciklamasi.text = "You need to activate this upgrade for the F16 Green call.";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "GÜDÜMLÜ FÜZE";
				Dukkan.ItemAciklamasi.text = "Yeşil'in F16 çağrısı için bu yükseltmeyi aktif etmeniz gerekiyor.";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 106 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "MISSILE LV2";
				Dukkan.ItemAciklamasi.text = "You need to activate this upgrade for apply more damage bosses.";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "GÜDÜMLÜ FÜZE LV2";
				Dukkan.ItemAciklamasi.text = "Yeşil'in F16 çağrısı için yükseltme, daha fazla alanı kapsar ve bosslar için daha fazla hasar sağlar.";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 107 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "MISSILE LV3";
				Dukkan.ItemAciklamasi.text = "You need to activate this upgrade for apply more damage bosses & 90% hit targets.";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "GÜDÜMLÜ FÜZE LV3";
				Dukkan.ItemAciklamasi.text = "Yeşil'in F16 çağrısı için yükseltme, daha fazla alanı kapsar, %90 oranında isabet & bosslar için daha fazla hasar sağlar.";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 120 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "PISTOL";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "TABANCA";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 121 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "SHOTGUN";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "TÜFEK";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 122 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "H&K G3";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "H&K G3";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 123 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "KATANA V1";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "KATANA V1";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 124 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "KATANA V2(+1 DAMAGE)";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "KATANA V2(+1 DAMAGE)";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		} else if (ID == 125 && SeciliBen) {
			if (Localization.language == "English") {
				Dukkan.ItemAdi.text = "KATANA V3(+2 DAMAGE)";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			} else {
				Dukkan.ItemAdi.text = "KATANA V3(+2 DAMAGE)";
				Dukkan.ItemAciklamasi.text = "";
				Dukkan.DukkanAciklama.PlayForward ();
			}
		}
	}

	/// <summary>
	/// NGUI calls this on a click. SecilenID and SeciliFiyat are both set before KiyafetGuncelle is
	/// called.
	/// </summary>
	void OnClick(){
		SeciliBen = true;
		Dukkan.SecilenID = ID;
		// Unlike Update, this zeroes the price even when Kilit is not assigned, so a bought item
		// always reports price 0 to the shop.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Urun" + ID) == 1) {
			Fiyat = 0;
		}
		Dukkan.SeciliFiyat = Fiyat;
		Dukkan.KiyafetGuncelle ();
	}
}
