using UnityEngine;

public class MahlukAtesTrigger : MonoBehaviour {
private MahlukAnaKontrol Mhlk;
	// Use this for initialization
	void Start () {
		Mhlk = FindObjectOfType<MahlukAnaKontrol>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerStay(Collider other)
	{	
		//YANAN VURMA KODU - FİZİK OLAYSA
		if(other.gameObject.tag == "Ates")
		{
		Mhlk.Yaniyor = true;
		}
	}
		
		void OnTriggerExit(Collider other)
		{	
		//YANAN VURMA KODU - FİZİK OLAYSA
		if(other.gameObject.tag == "Ates")
		{
		Mhlk.Yaniyor = false;
		}
		}
}
