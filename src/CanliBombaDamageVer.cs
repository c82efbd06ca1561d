/*
 * When the player stays in this trigger, deals a fixed 15 damage and removes the bomb.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;
using UnityEngine.AI;
using UnityEngine.UI;

public class CanliBombaDamageVer : MonoBehaviour
{

    DamageHandlerMahluk DMG;
    void Start()
    {

        // Damage goes to the first handler found at startup, not to the collider that touched the
        // bomb.
        DMG = FindObjectOfType<DamageHandlerMahluk>();
    }

    void Update()
    {

        
    }


    private void OnTriggerStay(Collider other)
    {

        if (other.tag =="Player")
        {
            DMG.ZararVer(15);
            Destroy(gameObject);
        }
    }
}
