using UnityEngine;
using UnityEngine.Advertisements;

public class Reklam_1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
