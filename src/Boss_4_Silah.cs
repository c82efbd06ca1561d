/*
 * Times the fourth boss's attack. Each frame it casts a ray of length AtesMesafesi, and while the
 * ray hits an object tagged Player it adds up aim time. Once the aim time passes TekelAtesSuresi
 * it calls AtesKeles1El and blocks further shots until CoolDown runs CooldownSuresi seconds later.
 */
using UnityEngine;

public class Boss_4_Silah : MonoBehaviour {

	public float AtesMesafesi = 4f;

	private float AimSure = 0f;
	public float TekelAtesSuresi;
	public float CooldownSuresi;

	public Boss_4_Kontrol TK;

	private bool Atesledim;

	void Start () {
	
	}
	
	
	void Update () {
		
		// Negating TransformDirection(Vector3.left) aims the ray along the local right axis.
		Vector3 forward2 = transform.TransformDirection(Vector3.left);
		RaycastHit hit;
        if (Physics.Raycast(transform.position, -forward2, out hit, AtesMesafesi)) {
			if(!Atesledim){
				if(hit.collider.gameObject.tag == "Player"){
					
					// Aim time is not reset when the ray misses, so it carries over between
					// sightings.
					AimSure += Time.deltaTime;
					if(AimSure > TekelAtesSuresi){
						TK.AtesKeles1El();
						AimSure = 0;
						Invoke("CoolDown" , CooldownSuresi);
						Atesledim = true;
					}
				}
			}
		}
		Debug.DrawRay(transform.position, -forward2, Color.green);
	}

	void CoolDown() {
		AimSure = 0;
		Atesledim = false;
	}
}
