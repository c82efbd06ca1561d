/*
 * Triggers Boss_8_Kontrol's attack when a ray from this object hits a collider tagged Player and
 * no cooldown is running. The ray points along the object's world right direction for AtesMesafesi
 * units.
 */
using UnityEngine;

public class Boss_8_Silah : MonoBehaviour {
	

	
	 
	 
    private float AimSure;
	public float TekelAtesSuresi;
	public float CooldownSuresi;
	public Boss_8_Kontrol TK;
	private bool Atesledim;
	public float AtesMesafesi = 4f;
	
	
	// Use this for initialization
	void Start () 
	{
	
		
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 forward = transform.TransformDirection(Vector3.left);
        RaycastHit hit;

        if (Physics.Raycast(transform.position, -forward, out hit, AtesMesafesi) && Atesledim == false && hit.collider.gameObject.tag == "Player")
        {

            // AimSure only grows while the player is in line, and it is not cleared when sight is
            // lost. With TekelAtesSuresi 1, 0.6 seconds in view, a break, then 0.5 seconds more
            // fires.
            AimSure += Time.deltaTime;

            if (AimSure > TekelAtesSuresi)
            {
                TK.AtesKeles1El();
                AimSure = 0;
                Invoke("CoolDown", CooldownSuresi);
                Atesledim = true;
            }
        }

        Debug.DrawRay(transform.position, -forward, Color.green);
	}
	
	void CoolDown()
    {
        AimSure = 0;
		Atesledim = false;
    }
}
