/*
 * Waits five seconds, then sinks the object along its local down axis at four units per second. It
 * is destroyed three seconds later, after about twelve units of travel.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;
using UnityEngine.AI;

using UnityEngine.UI;

public class AtesIci : MonoBehaviour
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
            transform.Translate(Vector3.down * Time.deltaTime * 4);
        }
    }


    void Kaydir()
    {
        AsagiKay = true;
        Destroy(this.gameObject, 3);
    }
}
