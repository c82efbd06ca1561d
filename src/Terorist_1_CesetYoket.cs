/*
 * Clears away an enemy corpse by sinking it slowly before destroying it. It may drop a health
 * pickup and can send the head off as a separate physics object.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;

public class Terorist_1_CesetYoket : MonoBehaviour
{

    public bool KafaKopart;
    private bool AsagiKay;

    public GameObject KafaKopacak;

    public GameObject HP;

    void Start()
    {

        if (KafaKopart != true)
        {

            Invoke("Kaydir", 3);
        }


        if (KafaKopart)
        {

            // Unparenting keeps the head alive after the body is destroyed and lets physics move
            // it freely.
            KafaKopacak.transform.parent = null;
            KafaKopacak.GetComponent<Rigidbody>().isKinematic = false;
            // With the head detached, the body starts sinking at 5 seconds instead of 3. It is
            // gone at 7.2 seconds instead of 5.2.
            Invoke("Kaydir", 5);
        }

        Invoke("HPAT", 2);

    }


    void Kaydir()
    {
        AsagiKay = true;
        Destroy(this.gameObject, 2.2f);
    }

    void HPAT()
    {

        // Values run 0 to 6, so a pickup appears one time in seven, one unit above the corpse.
        int Sans = UnityEngine.Random.Range(0, 7);

        if (Sans == 3)
        {
            Vector3 a = transform.position;
            a.y += 1;
            Instantiate(HP, a, transform.rotation);
        }
    }


    void Update()
    {

        if (AsagiKay)
        {
            transform.Translate(Vector3.down * Time.deltaTime / 4);
        }
    }
}
