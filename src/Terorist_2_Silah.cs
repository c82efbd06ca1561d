/*
 * Decides when the enemy fires. Each frame a ray of length AtesMesafesi is cast along the object's
 * local +X axis. While that ray hits something tagged "Player" and the "Body" object is more than
 * 1 unit away, aim time builds up; once it passes TekelAtesSuresi, TK.AtesKeles1El is called and
 * firing is blocked until CoolDown runs CooldownSuresi seconds later.
 */
using UnityEngine;

public class Terorist_2_Silah : MonoBehaviour
{

    float AimSure;
    public float TekelAtesSuresi;
    public float CooldownSuresi;
    public Terorist_2_Kontrol TK;
    Transform player;
    bool Atesledim;

    public int AtesMesafesi = 4;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Body").transform;
            
        }

    // Update is called once per frame
    void Update()
    {
        // TransformDirection(Vector3.left) gives local -X in world space, so the -forward used
        // below points along local +X.
        Vector3 forward = transform.TransformDirection(Vector3.left);
        RaycastHit hit;
        float distanceToOther = Vector3.Distance (player.position, transform.position);
        print("Distance to other: " + distanceToOther);

        if (Physics.Raycast(transform.position, -forward, out hit, AtesMesafesi))

         if (Physics.Raycast(transform.position, -forward, out hit, AtesMesafesi) && !Atesledim && distanceToOther>1)
         
                 {
                     if (hit.collider.gameObject.tag == "Player")
                     {
            
          
            // AimSure keeps its value when the ray loses the player, so aiming time carries over;
            // with TekelAtesSuresi 0.5 at 60 fps, about 31 frames on target trigger a shot.
            AimSure += Time.deltaTime;
            if (AimSure > TekelAtesSuresi)
            {
                TK.AtesKeles1El();
                AimSure = 0;
                Invoke("CoolDown", CooldownSuresi);
                // Atesledim blocks new aiming until CoolDown clears it.
                Atesledim = true;
            }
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
