/*
 * While the first Boss_3_Kontrol found has more than 1 health, this adds a random amount to
 * MahlukAnaKontrol.DAMAGE every frame, then removes itself.
 */
using UnityEngine;

public class Boss_3_HPDusurucu : MonoBehaviour
{
    Boss_3_Kontrol Kontrol;
    public float AtakAralik1;
    public float AtakAralik2;
    MahlukAnaKontrol Mahluk;




    // Use this for initialization
    void Start()
    {
        Kontrol = FindObjectOfType<Boss_3_Kontrol>();
        Mahluk = FindObjectOfType<MahlukAnaKontrol>();
       
    }

    // Update is called once per frame
    void Update()
    {
        if (Kontrol.DAMAGEBOSS > 1)
        {
            // The amount is not scaled by Time.deltaTime, so the total grows with frame rate.
            Mahluk.DAMAGE += Random.Range(AtakAralik1, AtakAralik2);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
