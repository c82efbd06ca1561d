/*
 * A short-lived hit volume that damages the first Body-tagged collider it touches and spawns a
 * blood effect. Otherwise it expires after half a second.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;

using UnityEngine.UI;

public class Teror_1Kursun : MonoBehaviour
{
    public int[] Damage;

    public GameObject KanFx;
    void Start()
    {
        Destroy(gameObject,0.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }




    private void OnTriggerStay(Collider other)
    {

        if (other.gameObject.tag=="Body")
        {
            Debug.Log("Atak");
            Instantiate(KanFx, gameObject.transform.position, this.transform.rotation);
            // Picks any element of Damage at random. The array needs at least one entry, and the
            // target needs a DamageHandlerMahluk.
            other.gameObject.GetComponent<DamageHandlerMahluk>().ZararVer(Damage[UnityEngine.Random.Range(0, Damage.Length)]);
            Destroy(gameObject);
        }
    }

}
