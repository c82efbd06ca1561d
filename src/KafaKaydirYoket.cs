/*
 * After five seconds, freezes the object's physics and sinks it slowly until it is destroyed.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;

using UnityEngine.UI;


public class KafaKaydirYoket : MonoBehaviour
{
 
    private bool AsagiKay;

    void Start()
    {
        Invoke("Kaydir", 5);

    }


    void Update()
    {
    
        if (AsagiKay)
        {
            transform.Translate(Vector3.down * Time.deltaTime / 4);
        }
    }


    void Kaydir()
    {
        // Going kinematic stops gravity from fighting the sink, and this needs a Rigidbody. It
        // sinks 0.25 units per second and is gone 8.2 seconds after start.
        GetComponent<Rigidbody>().isKinematic = true;
        AsagiKay = true;
        Destroy(this.gameObject,3.2f);
    }


 
}
