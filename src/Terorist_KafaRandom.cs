/*
 * Picks one of two head materials from OyunMenejeri and writes it into slot DegisecekSlot of
 * Parca1's materials, and of Parca2's when IkiParca is set. With RandomAtma false it rolls 0 or 1
 * and records the result in KafaTuru. With RandomAtma true it reapplies the KafaTuru it was given,
 * which is how Terorist_2_Kontrol makes a corpse match the living enemy.
 */
using UnityEngine;

public class Terorist_KafaRandom : MonoBehaviour
{
    OyunMenejeri GM;
    public bool BastaCheckEt;
    public GameObject Parca1;
    public int DegisecekSlot;
    public bool IkiParca;
    public GameObject Parca2;
    public bool RandomAtma;
    public int KafaTuru;
    Material[] TerorMats;
    Material[] TerorMatsIki;
    // Use this for initialization
    void Start()
    {
        // With BastaCheckEt off, the head is only set when another script calls KafaCheck.
        if (BastaCheckEt)
        {
          
            KafaCheck();
        }
    }


    public void KafaCheck()
    {
        GM = (OyunMenejeri)FindObjectOfType(typeof(OyunMenejeri));
        // Renderer.materials returns a copy of the array, so edits only show after the assignments
        // back to the renderer.
        TerorMats = Parca1.GetComponent<Renderer>().materials;
        if (IkiParca)
        {
            TerorMatsIki = Parca2.GetComponent<Renderer>().materials;
        }
        // The integer overload excludes the upper bound, so the roll is 0 or 1 with equal chance.
        int YazArtRandom = Random.Range(0, 2);
        if (YazArtRandom == 0 && !RandomAtma)
        {

            TerorMats[DegisecekSlot] = GM.Terorist_1KafaAcik;
            KafaTuru = 0;
            if (IkiParca)
            {
                TerorMatsIki[DegisecekSlot] = GM.Terorist_1KafaAcik;
                Parca2.GetComponent<Renderer>().materials = TerorMatsIki;
            }
        }
        else if (YazArtRandom > 0 && !RandomAtma)
        {

            TerorMats[DegisecekSlot] = GM.Terorist_1KafaKapali;
            KafaTuru = 1;
            if (IkiParca)
            {
                TerorMatsIki[DegisecekSlot] = GM.Terorist_1KafaKapali;
                Parca2.GetComponent<Renderer>().materials = TerorMatsIki;
            }
        }
        if (RandomAtma)
        {
            if (KafaTuru == 0)
            {
                TerorMats[DegisecekSlot] = GM.Terorist_1KafaAcik;
                if (IkiParca)
                {
                    TerorMatsIki[DegisecekSlot] = GM.Terorist_1KafaAcik;
                    Parca2.GetComponent<Renderer>().materials = TerorMatsIki;
                }
            }
            else if (KafaTuru == 1)
            {
                TerorMats[DegisecekSlot] = GM.Terorist_1KafaKapali;
                if (IkiParca)
                {
                    TerorMatsIki[DegisecekSlot] = GM.Terorist_1KafaKapali;
                    Parca2.GetComponent<Renderer>().materials = TerorMatsIki;
                }
            }
        }

        // Parca1 is written back in every case, including when neither KafaTuru branch matched.
        Parca1.GetComponent<Renderer>().materials = TerorMats;
    }
    void Update()
    {
    }
}
