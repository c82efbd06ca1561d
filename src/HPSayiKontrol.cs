/*
 * On every frame, shows the current mode's count of 25% packs (when Yirmibeslik is true) or 50%
 * packs on this label, with a zero count shown as blank.
 */
using UnityEngine;

public class HPSayiKontrol : MonoBehaviour {
	OyunMenejeri GM;
	public bool Yirmibeslik;

	void Start () {
		GM = FindObjectOfType<OyunMenejeri>();

	}
	
	void Update () {
		if (Yirmibeslik) {
			// Negative counts or an OyunModum other than 0 or 1 match no branch, so the text is
			// left unchanged.
			if (GM.HP25 > 0 && GM.OyunModum == 0) {
				GetComponent<UILabel>().text = "" + GM.HP25;
			} else if (GM.HP25Seri > 0 && GM.OyunModum == 1) {
				GetComponent<UILabel>().text = "" + GM.HP25Seri;
			} else if (GM.HP25 == 0 && GM.OyunModum == 0) {
				GetComponent<UILabel>().text = "";
			} else if (GM.HP25Seri == 0 && GM.OyunModum == 1) {
				GetComponent<UILabel>().text = "";
			}
		} else if (!Yirmibeslik) {
			if (GM.HP50 > 0 && GM.OyunModum == 0) {
				GetComponent<UILabel>().text = "" + GM.HP50;
			} else if (GM.HP50Seri > 0 && GM.OyunModum == 1) {
				GetComponent<UILabel>().text = "" + GM.HP50Seri;
			} else if (GM.HP50 == 0 && GM.OyunModum == 0) {
				GetComponent<UILabel>().text = "";
			} else if (GM.HP50Seri == 0 && GM.OyunModum == 1) {
				GetComponent<UILabel>().text = "";
			}
		}
	}
}
