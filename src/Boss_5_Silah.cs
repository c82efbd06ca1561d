/*
 * Fires Boss_5_Kontrol's attack on a plain timer. AimSure counts up each frame, and once it passes
 * TekelAtesSuresi the attack starts; further shots wait for CoolDown after CooldownSuresi, so with
 * values of 2 and 1 an attack comes roughly every 3 s.
 */
using UnityEngine;

public class Boss_5_Silah : MonoBehaviour
{
    #region Variables
    float AimSure;
    public float TekelAtesSuresi;
    public float CooldownSuresi;
    public Boss_5_Kontrol TK;

    bool Atesledim;

    Transform player;
    #endregion

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Body").transform;

    }
    void Update()
    {

        AimSure += Time.deltaTime;
        if (Atesledim == false && AimSure > TekelAtesSuresi)
        {
            TK.AtesKeles1El();
            AimSure = 0;
            Invoke("CoolDown", CooldownSuresi);
            Atesledim = true;
        }
    }

    /// <summary>
    /// Resetting AimSure here makes the next shot wait a full TekelAtesSuresi after the cooldown
    /// ends.
    /// </summary>
    void CoolDown()
    {
        AimSure = 0;
        Atesledim = false;
    }



}
