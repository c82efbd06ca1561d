/*
 * Ties two UI toggles to the stored "WaveMuzik" and "Muzik" values, where 0 means on and 1 means
 * off. Start loads each toggle from its value, and Update writes both toggles back on every frame.
 * Update also turns the music component and its AudioSource on or off to match.
 */
using UnityEngine;

public class GecisMuzikKapat : MonoBehaviour {
	public UIToggle GecisMuzik;
	public UIToggle Muzik;
	public music Mzk;
	public LevelManageri Lvl;
	void Start () {
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("WaveMuzik") == 0) {
			GecisMuzik.value = true;
		} else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("WaveMuzik") == 1) {
			GecisMuzik.value = false;
		}
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("Muzik") == 0) {
			Muzik.value = true;
		} else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("Muzik") == 1) {
			Muzik.value = false;
			Mzk.enabled = false;
			Mzk.GetComponent<AudioSource>().enabled = false;
		}

	}
	
	void Update () {
		// Looked up again on each frame, so Mzk follows whichever music object exists in the
		// current scene.
		Mzk = FindObjectOfType<music>();

		if (GecisMuzik.value == false) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("WaveMuzik", 1);
		} else if (GecisMuzik.value) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("WaveMuzik", 0);
		}

		if (Muzik.value == false) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Muzik", 1);
			Mzk.enabled = false;
			Mzk.GetComponent<AudioSource>().enabled = false;
		} else if (Muzik.value) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("Muzik", 0);
			Mzk.enabled = true;
			Mzk.GetComponent<AudioSource>().enabled = true;
			// Volume is set back to 1 only while Lvl.GecisW is false; otherwise the current volume
			// is left as it is.
			if(Lvl.GecisW == false){
			Mzk.GetComponent<AudioSource>().volume = 1f;
			}
		}
	}
}
