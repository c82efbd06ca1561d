/*
 * Loads the "AnaMenu" scene two seconds after start.
 */
using UnityEngine;

public class IntroToMenu : MonoBehaviour {

	void Start () {
		Invoke ("MenuGec", 2);
	}
	
	void Update () {
	
	}

	void MenuGec(){
		Application.LoadLevel ("AnaMenu");
	}
}
