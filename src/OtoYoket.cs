using UnityEngine;

public class OtoYoket : MonoBehaviour {
	public float YoketSure;


	// Use this for initialization
	void Start () {
		Destroy(gameObject, YoketSure);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
