/*
 * Checked on every frame; the object destroys itself once "Urun"+AcilacakID is stored as 1.
 */
using UnityEngine;

public class UnlockYaziKontrol : MonoBehaviour {
	public int AcilacakID;
	void Start () {
	
	}
	
	void Update () {
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("Urun" + AcilacakID) == 1) {
			Destroy (gameObject);
		}
	}
}
