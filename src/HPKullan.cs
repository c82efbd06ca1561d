/*
 * Runs the health-pack button. OyunModum 0 uses HP50/HP25 and mode 1 uses HP50Seri/HP25Seri. A 50%
 * pack is preferred while any remain for the mode, otherwise a 25% pack. Update shows which pack
 * is next and dims the button, while OnClick uses one pack, lowers MHLK.DAMAGE and stores the new
 * count.
 */
using UnityEngine;

public class HPKullan : MonoBehaviour {
	OyunMenejeri GM;
	MahlukAnaKontrol MHLK;
	public TweenAlpha YirmiBeslik;
	public TweenAlpha Ellilik;
	public GameObject KalpSesi;

	void Start () {
		GM = FindObjectOfType<OyunMenejeri>();
		MHLK = FindObjectOfType<MahlukAnaKontrol>();

	}
	
	void Update () {
		if (GM.OyunModum == 0 && GM.HP50 > 0 || GM.OyunModum == 1 && GM.HP50Seri > 0) {
			// The button fades to alpha 0.25 while DAMAGE is below 20 and shows at full alpha
			// otherwise.
			if (MHLK.DAMAGE < 20) {
				GetComponent<TweenAlpha>().to = 0.25f;
				GetComponent<TweenAlpha>().PlayForward();
			} 
			else{
				GetComponent<TweenAlpha>().to = 1f;
				GetComponent<TweenAlpha>().PlayForward();
			}
			// Shows the 50% icon and hides the 25% icon; the second branch does the reverse.
			YirmiBeslik.PlayReverse();
			Ellilik.PlayForward();
		} 
	      else if (GM.OyunModum == 0 && GM.HP50 < 1 && GM.HP25 > 0 || GM.OyunModum == 1 && GM.HP50Seri < 1 && GM.HP25Seri > 0) {
			if (MHLK.DAMAGE < 20) {
				GetComponent<TweenAlpha>().to = 0.25f;
				GetComponent<TweenAlpha>().PlayForward();
			} 
			else{
				GetComponent<TweenAlpha>().to = 1f;
				GetComponent<TweenAlpha>().PlayForward();
			}
			YirmiBeslik.PlayForward();
			Ellilik.PlayReverse();
	}
		else {
			GetComponent<TweenAlpha>().to = 1;
		}
	
	}

	void OnClick(){
		// Clicks do nothing after game over or while DAMAGE is 20 or less. Example: DAMAGE 30 with
		// a 50% pack becomes −20, and nothing here clamps it.
		if (!GM.OyunBitti && MHLK.DAMAGE > 20) {
				if (GM.OyunModum == 0 && GM.HP50 > 0) {
			GM.HP50 -= 1;
			MHLK.DAMAGE -= 50;
			// The new count is stored under a key with the same name as the field.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("HP50", GM.HP50);
			Instantiate (KalpSesi);
			} else if (GM.OyunModum == 1 && GM.HP50Seri > 0) {
			GM.HP50Seri -= 1;
			MHLK.DAMAGE -= 50;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("HP50Seri", GM.HP50Seri);
			Instantiate (KalpSesi);
			} else if (GM.OyunModum == 0 && GM.HP50 < 1 && GM.HP25 > 0) {
			GM.HP25 -= 1;
			MHLK.DAMAGE -= 25;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("HP25", GM.HP25);
			Instantiate (KalpSesi);
			} else if (GM.OyunModum == 1 && GM.HP50Seri < 1 && GM.HP25Seri > 0) {
			GM.HP25Seri -= 1;
			MHLK.DAMAGE -= 25;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("HP25Seri", GM.HP25Seri);
			Instantiate (KalpSesi);
			}
		}
	}
}
