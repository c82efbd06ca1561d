#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
#endif
using UnityEngine;


public class Terorist_1_Silah : MonoBehaviour
{
    float AimSure;
    public float AtesMesafesi = 4.0f;
    public float TekelAtesSuresi;
    public float CooldownSuresi;
    public Terorist_1_Kontrol TK;
    bool Atesledim;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.left);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -fwd, out hit, AtesMesafesi) && !Atesledim)
        {
            if (hit.collider.gameObject.tag == "Player")
            {
                AimSure += Time.deltaTime;
                if (AimSure > TekelAtesSuresi)
                {
                    TK.AtesKeles1El();
                    AimSure = 0;
                    Invoke("CoolDown", CooldownSuresi);
                    Atesledim = true;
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
