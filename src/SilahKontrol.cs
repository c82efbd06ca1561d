/*
 * Runs one of a pair of alternating pistols. After each shot, or each click on an empty magazine,
 * it clears its own SiraBende and sets DigerSilah's, so the pair fires in turn. Each pistol ejects
 * and refills its own magazine through the same Invoke chain, SarjorCikar then Degistirdim. Both
 * pistols draw on the one TabancaSarjorSayisi spare count in OyunMenejeri and store it under
 * "TabancaSarjor".
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SilahKontrol : MonoBehaviour
{

    MahlukAnaKontrol Mahluk;
    OyunMenejeri GM;
    GameObject Anim;


    public TweenAlpha SilahSarjorIkaz;
    public TweenAlpha SilahSarjorDegisiyom;
    public GameObject SilahSarjorBos;

    public float CoolDown;

    public Transform MuzzlePoz;

    public Transform NamluPoz;

    public bool SiraBende;
    public bool Tekli;

    public bool Sag;
    public Rigidbody Kursun;

    GameObject GOM;

    /// <summary>
    /// Must point to the partner pistol. Every shot and the Sag instance's label read it.
    /// </summary>
    public SilahKontrol DigerSilah;

    public float KursunHizi = 31;

    public int SarjorBuyuklugu;
    public int MevcutSarjorMermisi;

    public Transform KovanCikisi;
    public Transform SarjorBosaltmaYeri;

    bool Degistiriyor;
    bool TakviyeliDegistiriyor;

    bool SarjorDisarda;


    public UILabel KursunGostergesi;
    int KursunTempGosterge;

    // Use this for initialization
    void Start()
    {
        MevcutSarjorMermisi = SarjorBuyuklugu;
        Mahluk = FindObjectOfType<MahlukAnaKontrol>();
        GM = FindObjectOfType<OyunMenejeri>();
        Anim = GameObject.FindGameObjectWithTag("Player");

    }

    // Update is called once per frame
    void Update()
    {
        if (Sag == true)
        {
            if (Mahluk.Silahli == true)
            {
                KursunGostergesi.enabled = true;
            } else {
                KursunGostergesi.enabled = false;
            }
                // The label shows spares over the rounds in both pistols combined. With 5 and 7
                // rounds and 2 spares it reads "2/12".
                KursunTempGosterge = MevcutSarjorMermisi + DigerSilah.MevcutSarjorMermisi;
            KursunGostergesi.text = GM.TabancaSarjorSayisi + "/" + KursunTempGosterge;
        }
        // Restarts a refill for a magazine that was ejected with no spares once
        // TabancaSarjorSayisi is at least 1. TakviyeliDegistiriyor keeps it to one schedule.
        if (MevcutSarjorMermisi <= 0 && SarjorDisarda == true && GM.TabancaSarjorSayisi >= 1 && TakviyeliDegistiriyor == false)
        {
            Invoke("Degistirdim", GM.SilahSarjorDegistirmeSuresi);
            TakviyeliDegistiriyor = true;
            SilahSarjorBos.SetActive(false);
            SilahSarjorIkaz.PlayForward();
            SilahSarjorDegisiyom.PlayForward();
        }

        // Unlike the single-shot weapon, this tests only for a count at or below zero. It starts
        // the reload before the firing branches below are considered.
        if (MevcutSarjorMermisi <= 0 && Degistiriyor == false && SarjorDisarda == false )
        {
            Invoke("SarjorCikar", 0.25f);
            SilahSarjorIkaz.PlayForward();
            SilahSarjorBos.SetActive(true);
            Degistiriyor = true;
        }
        else if (Mahluk.AtesEt == true && SiraBende == true && Tekli == true && MevcutSarjorMermisi >= 1)
        {
            GameObject Mz = Instantiate(Resources.Load("Prefabler/_TabancaMuzzle")) as GameObject;
            Mz.transform.position = MuzzlePoz.transform.position;
            Mz.transform.rotation = MuzzlePoz.transform.rotation;
            GOM = Mz;

            Ates();
            Invoke("NisanSifir", 0.5f);

            // Handing the turn over after each shot makes the two pistols alternate. The partner
            // fires on the next press.
            SiraBende = false;
            DigerSilah.SiraBende = true;

            Mahluk.AtesEt = false;
        }

        else if (Mahluk.AtesEt == true && SiraBende == true && Tekli == true && MevcutSarjorMermisi <= 0)
        {
            Instantiate(Resources.Load("Sesler/Mahluk/_TabancaBos"));
            Invoke("NisanSifir", 0.5f);

            // An empty click also passes the turn, so an empty pistol does not stop its partner
            // from firing.
            SiraBende = false;
            DigerSilah.SiraBende = true;

            Mahluk.AtesEt = false;
        }
        if (GOM != null)
        {
            GOM.transform.position = MuzzlePoz.transform.position;
            GOM.transform.rotation = MuzzlePoz.transform.rotation;
        }
    }
    /// <summary>
    /// Reached only by Invoke by name. It drops the magazine prefab at SarjorBosaltmaYeri and
    /// schedules a refill after SilahSarjorDegistirmeSuresi if any spares remain.
    /// </summary>
    void SarjorCikar()
    {

        GameObject sarjor = Instantiate(Resources.Load("Prefabler/Mahluk/_SarjorSilah")) as GameObject;
        sarjor.transform.position = SarjorBosaltmaYeri.position;

        sarjor.transform.rotation = SarjorBosaltmaYeri.rotation;

        Instantiate(Resources.Load("Sesler/Mahluk/_TabancaSarjorAt"));

        SarjorDisarda = true;

        if (GM.TabancaSarjorSayisi >= 1)
        {
            Invoke("Degistirdim", GM.SilahSarjorDegistirmeSuresi);
            SilahSarjorBos.SetActive(false);
            SilahSarjorIkaz.PlayForward();
            SilahSarjorDegisiyom.PlayForward();
        }
        else
        {
            SilahSarjorIkaz.PlayForward();
            SilahSarjorBos.SetActive(true);
        }
    }

    void Degistirdim()
    {
        // The spare count is shared, so when both pistols refill from 3 spares, 1 is left
        // afterwards.
        if (GM.TabancaSarjorSayisi >= 1 && SarjorDisarda == true)
        {

            GM.TabancaSarjorSayisi -= 1;
            MevcutSarjorMermisi = SarjorBuyuklugu;

            ObscuredPrefs.SetInt("TabancaSarjor", GM.TabancaSarjorSayisi);

            Instantiate(Resources.Load("Sesler/Mahluk/_TabancaSarjorTak"));

            SarjorDisarda = false;

            SilahSarjorBos.SetActive(false);
            SilahSarjorIkaz.PlayReverse();
            SilahSarjorDegisiyom.PlayReverse();
        }
        // Cleared on every call, so a refill that fails for lack of spares can be retried through
        // the TakviyeliDegistiriyor branch in Update.
        Degistiriyor = false;
        TakviyeliDegistiriyor = false;
    }


    void NisanSifir()
    {
        Mahluk.NisanSifirla();
    }

    void Ates()
    {
        MevcutSarjorMermisi -= 1;
        Rigidbody kurs = Instantiate(Kursun, NamluPoz.transform.position, NamluPoz.transform.rotation) as Rigidbody;
        kurs.velocity = NamluPoz.transform.forward * KursunHizi;

        GameObject sarjor = Instantiate(Resources.Load("Prefabler/Mahluk/_Kovan")) as GameObject;
        sarjor.transform.position = KovanCikisi.position;

        sarjor.transform.rotation = KovanCikisi.rotation;
        // The casing is thrown along KovanCikisi's up axis at one eighth of the bullet speed, 31 /
        // 8 = 3.875 units per second by default.
        sarjor.GetComponent<Rigidbody>().velocity = KovanCikisi.transform.up * KursunHizi / 8;
    }
}
