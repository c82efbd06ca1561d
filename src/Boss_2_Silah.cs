/*
 * Uses the same aiming timer as Boss_1_Silah but feeds Boss_2_Kontrol. Keeping a Player-tagged
 * collider on the ray for longer than TekelAtesSuresi fires once, and CoolDown reopens firing
 * after CooldownSuresi.
 */
using UnityEngine;

public class Boss_2_Silah : MonoBehaviour
{
    float AimSure;
    public float TekelAtesSuresi;
    public float CooldownSuresi;
    public int AtesMesafesi = 4;
    public Boss_2_Kontrol TK;
    bool Atesledim;

    void Start()
    {

    }


    void Update()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.left);

        RaycastHit hit;
        if (Physics.Raycast(transform.position, -fwd, out hit, AtesMesafesi))
        {
            if (Atesledim == false)
            {
                if (hit.collider.gameObject.tag == "Player")
                {
                    AimSure += Time.deltaTime;
                    // Example: with TekelAtesSuresi 0.5 at 60 frames per second, the shot fires on
                    // about the 31st frame in view. AimSure is not cleared when the player leaves
                    // the ray.
                    if (AimSure > TekelAtesSuresi)
                    {
                        TK.AtesKeles1El();
                        AimSure = 0;

                        Invoke("CoolDown", CooldownSuresi);
                        Atesledim = true;
                    }
                }
            }
        }


        Debug.DrawRay(transform.position, -fwd, Color.green);

    }



    void CoolDown()
    {
        AimSure = 0;
        Atesledim = false;
    }
}
