/*
 * At Start, picks the outfit materials by GM.Level and writes the upper and lower ones into two
 * slots of TeroristMesh's renderer. Levels below 15 keep the prefab's materials.
 */
using UnityEngine;

public class Terorist_KiyafetYukle : MonoBehaviour
{
    OyunMenejeri GM;
    public GameObject TeroristMesh;
    public int Slot1_AltDegisecek;
    /// <summary>
    /// Both slot indexes must exist in the mesh's material array; the defaults put the upper piece
    /// in slot 1 and the lower in slot 0.
    /// </summary>
    public int Slot2_UstDegisecek=1;

    // Use this for initialization
    void Start()
    {
        GM = (OyunMenejeri)FindObjectOfType(typeof(OyunMenejeri));
        // The branches are tested in order, so level 20 takes this first branch; the effective
        // ranges are 15–20, 21–30 and 31 and above.
        if (GM.Level >=15 && GM.Level <= 20)
        {
            Material[] TerorMats = TeroristMesh.GetComponent<Renderer>().materials;
            TerorMats[Slot2_UstDegisecek] = GM.Kiyafet1Terorist_2_KirmiziUst;
            TerorMats[Slot1_AltDegisecek] = GM.Kiyafet1Terorist_2_KirmiziAlt;
            // The edited copy must be assigned back, because reading materials returns a new
            // array.
            TeroristMesh.GetComponent<Renderer>().materials = TerorMats;
        }
        else if (GM.Level >= 20 && GM.Level <= 30)
        {
            Material[] TerorMats = TeroristMesh.GetComponent<Renderer>().materials;
            TerorMats[Slot2_UstDegisecek] = GM.Kiyafet1Terorist_3_KirmiziUst;
            TerorMats[Slot1_AltDegisecek] = GM.Kiyafet1Terorist_3_KirmiziAlt;
            TeroristMesh.GetComponent<Renderer>().materials = TerorMats;
        }
        else if (GM.Level >= 31)
        {
            Material[] TerorMats = TeroristMesh.GetComponent<Renderer>().materials;
            TerorMats[Slot2_UstDegisecek] = GM.Kiyafet1Terorist_4_YesilUst;
            TerorMats[Slot1_AltDegisecek] = GM.Kiyafet1Terorist_4_YesilAlt;
            TeroristMesh.GetComponent<Renderer>().materials = TerorMats;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
