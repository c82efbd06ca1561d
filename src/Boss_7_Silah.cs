/*
 * Drives Boss_7_Kontrol's shooting on a timer. AimSure grows by frame time, and each time it
 * passes TekelAtesSuresi the boss is told to fire and the timer restarts.
 */
using UnityEngine;

public class Boss_7_Silah : MonoBehaviour {
	

	
	 
	 
    private float AimSure;
	public float TekelAtesSuresi;
	public float CooldownSuresi;
	public Boss_7_Kontrol TK;
	private bool Atesledim;
	public int AtesMesafesi = 4;
	
	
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
			
        }

        Debug.DrawRay(transform.position, -forward, Color.green);
		
		AimSure += Time.deltaTime;
		
		if(AimSure > TekelAtesSuresi)
        {
            TK.AtesKeles1El();
            AimSure = 0f;
			// CoolDown also zeroes AimSure, so with TekelAtesSuresi 2 and CooldownSuresi 1, shots
			// come at 2 seconds and then at 5.
			Invoke("CoolDown", CooldownSuresi);
			Atesledim = true;
        }
	}
	
	void CoolDown()
    {
        AimSure = 0f;
		Atesledim = false;
    }
}
