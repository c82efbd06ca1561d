/*
 * Turns a low-health warning on and off from the damage total on the shared MahlukAnaKontrol, and
 * ZararVer adds hits to that total.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DamageHandlerMahluk : MonoBehaviour {
    public MahlukAnaKontrol Mahluk;
    public GameObject KanCevre;
	// Use this for initialization
	void Start () {
        // Takes the first MahlukAnaKontrol in the scene, so both Update and ZararVer act on that
        // one object.
        Mahluk = FindObjectOfType<MahlukAnaKontrol>();
        KanCevre = GameObject.FindWithTag("DusukHP");
        KanCevre.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        // Above 85 the audio and overlay turn on, and below 85 they turn off. At exactly 85 they
        // stay as they were.
        if (Mahluk.DAMAGE > 85)
        {
            GetComponent<AudioSource>().enabled = true;
            KanCevre.SetActive(true);
        }
        if (Mahluk.DAMAGE < 85)
        {
            GetComponent<AudioSource>().enabled = false;
            KanCevre.SetActive(false);
        }
        if (Mahluk.DAMAGE > 99)
        {
        // Past 99 the volume falls by 5 per second, about 0.083 per frame at 60 fps.
        GetComponent<AudioSource>().volume -= Time.deltaTime * 5;
            KanCevre.SetActive(true);
        }
    }

    public void ZararVer(int Damage)
    {
        Mahluk.DAMAGE += Damage;
        Mahluk.OynatDamage();
    }
}
