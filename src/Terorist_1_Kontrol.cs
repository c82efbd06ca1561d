using System;
using System.Collections.Generic;
#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
#endif
using UnityEngine;

public class Terorist_1_Kontrol : MonoBehaviour
{
    public int OlumPuani;
    public GameObject TeroristBen;
    MahlukAnaKontrol Mhlk;
    public bool Silahsiz;
    public bool CanliBomba;
    bool BombaKurdu;
    public GameObject Unlem;
    public GameObject Ak1ElAtSes;
    public GameObject Muzzle;
    public Transform MuzzleYeri;
    NavMeshAgent nav;
    Transform player;
    OyunMenejeri GM;
    public GameObject AK47;
    public Rigidbody bullet;
    public float bulletSpeed = 10.0f;
    public List<GameObject> AtakKilicSesleri = new List<GameObject>();
    public GameObject Bomba;
    public int OlumHasari = 2;
    bool Bombaladi;
    int Hasar;
    bool Geberiyor;
    public Transform KanSpawnTrns;
    public Terorist_KafaRandom KafaRndm;
    public bool TutorTeror;
    // Use this for initialization
    void Start()
    {
        Mhlk = FindObjectOfType<MahlukAnaKontrol>();
        nav = GetComponent<NavMeshAgent>();
        GM = FindObjectOfType<OyunMenejeri>();
        player = GameObject.FindGameObjectWithTag("Body").transform;

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(player);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        nav.enabled = true;
        nav.SetDestination(player.position);

        if (Hasar >= OlumHasari && !Geberiyor)
        {
            Geber6();
        }

        if (nav.velocity.magnitude > 0.1f)
        {
            GetComponent<Animator>().SetBool("Yuru", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Yuru", false);
        }
        if (Mhlk.Silahli)
        {
            GetComponent<Animator>().SetBool("Yatma", true);
        }
        else if(!Mhlk.Silahli)
        {
            GetComponent<Animator>().SetBool("Yatma", false);
        }
        if (GM.UltiAktif16 && !Bombaladi)
        {
            Instantiate(GM.BombaGM[GM.BombaLevel], Bomba.transform.position, Bomba.transform.rotation);
            Bombaladi = true;
        }

    }
    void Atesle()
    {
        Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
        instantiatedProjectile.velocity = transform.forward * bulletSpeed;
    }

    void SmoothLook(Vector3 newDirection)
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(newDirection), Time.deltaTime);
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Bomba")
        {
            Geber5();
            Destroy(other.gameObject);
        }

        if(other.gameObject.tag == "Kursun_Tekli")
        {
            Hasar++;
            KanFiskirsin();
            GetComponent<Animator>().SetTrigger("Hasar");
            Mhlk.OynatBossKes();
            Destroy(other.gameObject);
        }
        if(other.gameObject.tag == "Kursun_Sawed")
        {
            Geber7();
            Destroy(other.gameObject);
        }
        if(other.gameObject.tag == "Kursun_G3")
        {
            KanFiskirsin();
            Hasar += 4;
            Destroy(other.gameObject);
        }
    }

    void KanFiskirsin()
    {
        GameObject ParticleFactory = Instantiate(Resources.Load("Prefabler/KanFiskir_Teror")) as GameObject;
        ParticleFactory.transform.position = KanSpawnTrns.position;
        ParticleFactory.transform.rotation = KanSpawnTrns.rotation;
    }

    public void Geber()
    {
                

        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }


        if (Silahsiz == false)
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_OrtadanKesAnimLOW")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }

        }

        else
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_OrtadanKesAnimLOW_Silahsiz")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }
        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.01f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += OlumPuani;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        Destroy(TeroristBen);
        
    }

    public void Geber2()
    {
        

        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }

        if (Silahsiz == false)
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_UsttenKesikTerorLow")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }

        else
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_UsttenKesikTerorLow_Silahsiz")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }
        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.01f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += (OlumPuani + 20);
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        Destroy(TeroristBen);
        
    }

    public void Geber3()
    {
        

        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }

        if (Silahsiz == false)
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_KafaKopuk")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }
        else
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_KafaKopuk_Silahsiz")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }
        AK47.transform.parent = null;
        AK47.GetComponent<Rigidbody>().isKinematic = false;
        AK47.GetComponent<OtoYoket>().enabled = true;
        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += (OlumPuani + 50);
            GM.UltiPuani = GM.UltiPuani + 0.04f;
        }
        Destroy(TeroristBen);
       
    }

    public void Geber4()
    {
        

        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }

        if (Silahsiz == false)
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_Yerde_KafaKoparLow")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }
        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += OlumPuani;
            GM.UltiPuani = GM.UltiPuani + 0.03f;
        }
        Destroy(TeroristBen);
       
    }

    public void Geber5()
    {
        

        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }

        GameObject ParticleFactory2 = Instantiate(Resources.Load("Prefabler/_PatlamaFX")) as GameObject;
        ParticleFactory2.transform.position = TeroristBen.transform.position;
        ParticleFactory2.transform.rotation = TeroristBen.transform.rotation;

        GameObject FY = Instantiate(Resources.Load("Prefabler/_UltiBombaPatlat")) as GameObject;
        FY.transform.position = TeroristBen.transform.position;
        FY.transform.rotation = TeroristBen.transform.rotation;

        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += OlumPuani;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }

        GameObject PatlaPatlaPat = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
        PatlaPatlaPat.transform.position = TeroristBen.transform.position;

        Destroy(TeroristBen);
        
    }

    public void Geber6()
    {
        

        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }

        if (Silahsiz == false)
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_KafaKopuk")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }
        else
        {
            GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_1_KafaKopuk_Silahsiz")) as GameObject;
            Ceset.transform.position = TeroristBen.transform.position;
            Ceset.transform.rotation = TeroristBen.transform.rotation;
            if (GetComponent<Terorist_KafaRandom>().KafaTuru == 0)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 0;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
            else if (GetComponent<Terorist_KafaRandom>().KafaTuru == 1)
            {
                Ceset.GetComponent<Terorist_KafaRandom>().KafaTuru = 1;
                Ceset.GetComponent<Terorist_KafaRandom>().RandomAtma = true;
                Ceset.GetComponent<Terorist_KafaRandom>().KafaCheck();
            }
        }
        AK47.transform.parent = null;
        AK47.GetComponent<Rigidbody>().isKinematic = false;
        AK47.GetComponent<OtoYoket>().enabled = true;
        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += (OlumPuani + 50);
            GM.UltiPuani = GM.UltiPuani + 0.04f;
        }
        Destroy(TeroristBen);
        
    }

    public void Geber7()
    {
        

        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }

        GameObject ParticleFactory2 = Instantiate(Resources.Load("Prefabler/_SawedOffPatlama")) as GameObject;
        ParticleFactory2.transform.position = TeroristBen.transform.position;
        ParticleFactory2.transform.rotation = TeroristBen.transform.rotation;
        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += (OlumPuani + 50);
            GM.UltiPuani = GM.UltiPuani + 0.04f;
        }
        GameObject PatlaPatlaPat = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
        PatlaPatlaPat.transform.position = TeroristBen.transform.position;
        Destroy(TeroristBen);
        
    }

    public void Geber8()
    {
        if (!TutorTeror)
        {
            GM.KurtOlduruldu();
        }
        else if (TutorTeror)
        {
            GM.TutorOlen++;
        }

        GameObject ParticleFactory2 = Instantiate(Resources.Load("Prefabler/_PatlamaCanli")) as GameObject;
        ParticleFactory2.transform.position = TeroristBen.transform.position;
        ParticleFactory2.transform.rotation = TeroristBen.transform.rotation;
        if (GM.Level < 5)
        {
            GM.Puan += OlumPuani / 2;
            GM.UltiPuani = GM.UltiPuani + 0.02f;
        }
        else if (GM.Level >= 5)
        {
            GM.Puan += (OlumPuani + 50);
            GM.UltiPuani = GM.UltiPuani + 0.04f;
        }
        GameObject PatlaPatlaPat = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
        PatlaPatlaPat.transform.position = TeroristBen.transform.position;
        GameObject PatlaPatlaPat2 = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
        PatlaPatlaPat2.transform.position = TeroristBen.transform.position;
        GameObject PatlaPatlaPat3 = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
        PatlaPatlaPat3.transform.position = TeroristBen.transform.position;

        Destroy(TeroristBen);
        
    }

    public void AtesKeles1El()
    {
        if (!GM.OyunBitti && !Silahsiz && !CanliBomba)
        {

            Invoke("MzzleSes", UnityEngine.Random.Range(0.1f, 0.2f));

        }

        else if(!GM.OyunBitti && Silahsiz && !CanliBomba)
        {
            Invoke("PalaylaDal", UnityEngine.Random.Range(0.1f, 0.3f));
        }

        else if (!GM.OyunBitti && Silahsiz && CanliBomba && !BombaKurdu)
        {
            Invoke("BombaKur", UnityEngine.Random.Range(0.1f, 0.3f));
            BombaKurdu = true;
        }
    }

    public void MzzleSes()
    {
        Atesle();
        Instantiate(Ak1ElAtSes);
        GameObject mzzl = (GameObject)Instantiate(Muzzle, MuzzleYeri.position, MuzzleYeri.rotation);
        mzzl.transform.parent = MuzzleYeri.transform;
    }

    public void PalaSes()
    {
        int selected = UnityEngine.Random.Range(0, AtakKilicSesleri.Count);
        Instantiate(AtakKilicSesleri[selected]);
    }

    public void PalaylaDal()
    {
        GetComponent<Animator>().SetTrigger("Ates");
        Invoke("DmgSesKlc", 0.3f);
    }

    public void DmgSesKlc()
    {
        Mhlk.DAMAGE = Mhlk.DAMAGE + UnityEngine.Random.Range(10,16);
        Mhlk.OynatBossKes();
        Mhlk.OynatDamage();
    }

    public void BombaKur()
    {
        if (GM.OyunModum == 1)
        {
            Invoke("PatlaBomba", UnityEngine.Random.Range(0.5f, 1f));
        }
        else
        {
            Invoke("PatlaBomba", UnityEngine.Random.Range(2.0f, 4f));
        }
        Unlem.SetActive(true);
    }

    public void PatlaBomba()
    {
        Geber8();
    }
}
