/*
 * On player contact, a pickup subtracts DusecekDamage from DAMAGE when DAMAGE exceeds it;
 * otherwise it adds one 25% pack for the current mode. It then destroys itself.
 */
using UnityEngine;

public class HPKutuAL : MonoBehaviour {
	public float DusecekDamage;
	MahlukAnaKontrol DamageMahluk;
	OyunMenejeri GM;
	public GameObject KalpSesTek;


	void Start () {
		DamageMahluk = FindObjectOfType<MahlukAnaKontrol>();
		GM = FindObjectOfType<OyunMenejeri>();
	}
	
	void Update () {
	
	}

	void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "Player") {
			// Example: with DusecekDamage 25, DAMAGE 40 drops to 15, while DAMAGE 20 adds a pack
			// instead.
			if(DamageMahluk.DAMAGE > DusecekDamage){
				DamageMahluk.DAMAGE -= DusecekDamage;
				Instantiate(KalpSesTek);
				
			}else if(GM.OyunModum == 1){
				GM.HP25Seri += 1;
			}else{
				GM.HP25 += 1;
			}
			Destroy(gameObject);
		}
	}
}
