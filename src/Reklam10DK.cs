using UnityEngine;
using UnityEngine.Advertisements;

public class Reklam10DK : MonoBehaviour {
	public float saniyetemp;
	public float Saniye = 600f; //Saniye

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);

		saniyetemp = Saniye;
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if(saniyetemp > 0){
			saniyetemp -= Time.deltaTime;
		}else {
			saniyetemp = Saniye;
			ReklamAc();
		}
	}

	void ReklamAc(){
		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}
	}

}
