/*
 * Drives one enemy that walks toward the object tagged "Body", turning only around the vertical
 * axis and switching its walk animation from the agent's speed. Hits arrive as trigger contacts:
 * some bullet tags add to Hasar, others kill at once, and Update calls Geber6 once Hasar reaches
 * OlumHasari. Every death method reports the kill to the shared OyunMenejeri, adds score and ulti
 * charge, spawns a corpse or explosion prefab from Resources and destroys TeroristBen. Firing
 * starts from outside through AtesKeles1El, which chains delayed Invoke calls: MzzleSes, Atesle,
 * SallaMolotof, then SalladiMolotof.
 */
using UnityEngine;

public class Terorist_2_Kontrol : MonoBehaviour
{
    /// <summary>
    /// Base score for a kill; Geber2 adds 20 on top of it, and Geber3 and Geber6 add 50.
    /// </summary>
    public int OlumPuani;
    private MahlukAnaKontrol Mhlk;
    public GameObject MolotofSalla;
    public GameObject Muzzle;
    public Transform MuzzleYeri;
    private NavMeshAgent nav;
    private Transform player;
    public GameObject TeroristBen;

    /// <summary>
    /// The projectile's velocity is transform.forward times this value, and forward has unit
    /// length, so the value is its speed in units per second.
    /// </summary>
    public float bulletSpeed = 1;
    private OyunMenejeri GM;
    public GameObject Molotof;
    public GameObject bullet;
    /// <summary>
    /// Kill threshold for Hasar; with the default 2, two Kursun_Tekli hits (1 each) kill, and so
    /// does a single Kursun_G3 hit (4).
    /// </summary>
    public int OlumHasari = 2;
    /// <summary>
    /// Only this object's position and rotation are used, as the spawn pose for the ulti bomb.
    /// </summary>
    public GameObject Bomba;
    /// <summary>
    /// Latches after the ulti bomb is spawned, so each enemy drops at most one bomb.
    /// </summary>
    bool Bombaladi;
    /// <summary>
    /// Damage taken so far; it is only raised in OnTriggerEnter and is checked against OlumHasari
    /// in Update.
    /// </summary>
    int Hasar;
    public Transform KanSpawnTrns;


    bool Geberiyor;
    // Use this for initialization
    void Start()
    {
        // Update and the death methods use Mhlk, GM and player without null checks, so the
        // OyunMenejeri and the object tagged "Body" must exist before this enemy spawns.
        Mhlk = (MahlukAnaKontrol)FindObjectOfType(typeof (MahlukAnaKontrol));
        nav = GetComponent<NavMeshAgent>();
        GM = (OyunMenejeri) FindObjectOfType(typeof (OyunMenejeri));
            // FindGameObjectWithTag returns null when nothing carries the tag, and then reading
            // .transform throws.
            player = GameObject.FindGameObjectWithTag("Body").transform;
        }
    // Update is called once per frame

    void Update()
    {
        transform.LookAt(player);
        // Keeps only the yaw from LookAt, so the enemy stays upright when the player stands higher
        // or lower.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        nav.enabled = true;
        // The path is set again every frame, so the agent follows the player's current position.
        nav.SetDestination(player.position);

        // The kill check runs here and not in the trigger handler, so a hit that pushes Hasar past
        // the threshold causes the death on the next Update.
        if (Hasar >= OlumHasari)
        {
            if (!Geberiyor)
            {
               
                {
                    Geber6();
                }
            }
        }
        // The 0.1 threshold keeps tiny residual agent speed from starting the walk animation.
        if (nav.velocity.magnitude > 0.1f)
        {
            GetComponent<Animator>().SetBool("Yuru", true);
          }
        else
        {
            GetComponent<Animator>().SetBool("Yuru", false);
          }
        if (GM.UltiAktif16)
        {
            if (!Bombaladi)
            {
                // GM.BombaLevel is used as an index into GM.BombaGM, so it must stay inside that
                // array's bounds.
                Instantiate(GM.BombaGM[GM.BombaLevel], Bomba.transform.position, Bomba.transform.rotation);
                Bombaladi = true;
            }
        }
    }
    void Atesle()
    {

        GetComponent<Animator>().SetTrigger("Ates");
        // The projectile is released 0.2 s after the fire animation is triggered.
        Invoke("SallaMolotof", 0.2f);
    }
    /// <summary>
    /// Hides the held Molotof, launches a bullet from MuzzleYeri and shows the Molotof again 0.2 s
    /// later; each death method except Geber5 also calls this, so a dying enemy still throws once.
    /// </summary>
    void SallaMolotof()
    {
       
            Molotof.SetActive(false);
            GameObject projectileInstance = (GameObject)Instantiate(bullet, MuzzleYeri.transform.position, MuzzleYeri.transform.rotation);
            // Turning off isKinematic lets physics move the spawned projectile, and then the
            // velocity set below takes effect.
            projectileInstance.GetComponent<Rigidbody>().isKinematic = false;
            projectileInstance.GetComponent<Rigidbody>().velocity = transform.forward * bulletSpeed;
      
        Invoke("SalladiMolotof", 0.2f);
    }
    void SalladiMolotof()
    {
        Molotof.SetActive(true);
    }
    void SmoothLook(Vector3 newDirection)
    {
        // With Time.deltaTime as the blend factor, each frame turns about deltaTime of the
        // remaining angle; at 60 fps that is roughly 1.7 percent per frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(newDirection), Time.deltaTime);
    }
    void KanFiskirsin()
    {
        // The blood effect is loaded from Resources and placed at KanSpawnTrns on every call.
        GameObject _bulletEffect2 = Instantiate(Resources.Load("Prefabler/KanFiskir_Teror")) as GameObject;
        _bulletEffect2.transform.position = KanSpawnTrns.position;
        _bulletEffect2.transform.rotation = KanSpawnTrns.rotation;
    }
    void OnTriggerEnter(Collider other)
    {
        // A Bomba contact kills through Geber5 without touching Hasar.
        if (other.gameObject.tag == "Bomba")
        {
          
            Geber5();
            Destroy(other.gameObject);
            // Destroy only takes effect at the end of the frame, so retagging stops other trigger
            // checks in the same frame from matching this bomb again.
            other.gameObject.tag = "Untagged";
        }

        if (other.gameObject.tag == "Kursun_Tekli")
        {
         
            Hasar += 1;
            GetComponent<Animator>().SetTrigger("Hasar");
            // Only Kursun_Tekli plays the hit reaction and calls Mhlk.OynatBossKes; Kursun_G3 adds
            // damage and blood without these.
            Mhlk.OynatBossKes();
            KanFiskirsin();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Kursun_Sawed")
        {
            // A Kursun_Sawed contact kills at once through Geber7, whatever Hasar is.
            Geber7();
            Destroy(other.gameObject);
           
        }
        if (other.gameObject.tag == "Kursun_G3")
        {
           
            KanFiskirsin();
            Hasar += 4;
            Destroy(other.gameObject);
        }
    }
    public void Geber()
    {

        GM.KurtOlduruldu();
        GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_2_OrtadanKesAnimLOW")) as GameObject;
        Ceset.transform.position = TeroristBen.transform.position;
        Ceset.transform.rotation = TeroristBen.transform.rotation;
        // The corpse is given this enemy's KafaTuru with RandomAtma set, so its KafaCheck applies
        // the same head material and does not roll a new one. For values other than 0 and 1
        // nothing is copied.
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
        // Score and ulti charge go straight into the shared OyunMenejeri fields.
        GM.Puan += OlumPuani;
        GM.UltiPuani += 0.02f;
        SallaMolotof();
        Destroy(TeroristBen);
    }

    /// <summary>
    /// Same as Geber, with a different corpse prefab and 20 extra points.
    /// </summary>
    public void Geber2()
    {

        GM.KurtOlduruldu();
        GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_2_UsttenKesikTerorLow")) as GameObject;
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
        GM.Puan += OlumPuani + 20;
        GM.UltiPuani += 0.02f;
        SallaMolotof();
        Destroy(TeroristBen);
    }
    /// <summary>
    /// Works like Geber with its own corpse prefab, and it also drops the held Molotof before the
    /// body is destroyed.
    /// </summary>
    public void Geber3()
    {

        GM.KurtOlduruldu();
        GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_2_KafaKopuk")) as GameObject;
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
        // Unparenting makes the Molotof outlive the Destroy of TeroristBen; it then falls under
        // physics, and OtoYoket is switched on for it.
        Molotof.transform.parent = null;
        Molotof.GetComponent<Rigidbody>().isKinematic = false;
        Molotof.GetComponent<OtoYoket>().enabled = true;
        // Gives 50 extra points and twice the usual ulti charge, 0.04.
        GM.Puan += OlumPuani + 50;
        GM.UltiPuani += 0.04f;
        SallaMolotof();
        Destroy(TeroristBen);
    }
    /// <summary>
    /// Uses the ground-corpse prefab and gives 0.03 ulti charge, between the usual 0.02 and 0.04.
    /// </summary>
    public void Geber4()
    {

        GM.KurtOlduruldu();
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
        GM.Puan += OlumPuani;
        GM.UltiPuani += 0.03f;
        SallaMolotof();
        Destroy(TeroristBen);
    }
    /// <summary>
    /// Bomb death: two explosion effects and an explosion sound object, with no corpse, no head
    /// copy and no thrown projectile.
    /// </summary>
    public void Geber5()
    {
        GameObject _bulletEffect2b = Instantiate(Resources.Load("Prefabler/_PatlamaFX")) as GameObject;
        _bulletEffect2b.transform.position = TeroristBen.transform.position;
        _bulletEffect2b.transform.rotation = TeroristBen.transform.rotation;
        GameObject _bulletEffect2 = Instantiate(Resources.Load("Prefabler/_UltiBombaPatlat")) as GameObject;
        _bulletEffect2.transform.position = TeroristBen.transform.position;
        _bulletEffect2.transform.rotation = TeroristBen.transform.rotation;
       
        GM.KurtOlduruldu();
        GM.Puan += OlumPuani;
        GM.UltiPuani += 0.02f;
        GameObject Patlama = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
        Patlama.transform.position = TeroristBen.transform.position;
        Destroy(TeroristBen);
    }
    /// <summary>
    /// Does the same as Geber3 and is the death Update uses once Hasar reaches OlumHasari.
    /// </summary>
    public void Geber6()
    {

        GM.KurtOlduruldu();
        GameObject Ceset = Instantiate(Resources.Load("Prefabler/T_2_KafaKopuk")) as GameObject;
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
        Molotof.transform.parent = null;
        Molotof.GetComponent<Rigidbody>().isKinematic = false;
        Molotof.GetComponent<OtoYoket>().enabled = true;
        GM.Puan += OlumPuani + 50;
        GM.UltiPuani += 0.04f;
        SallaMolotof();
        Destroy(TeroristBen);
    }
    /// <summary>
    /// Shotgun death: a single explosion effect and sound, no corpse, and it still throws once
    /// through SallaMolotof.
    /// </summary>
    public void Geber7()
    {

        GM.KurtOlduruldu();
        GameObject _bulletEffect2 = Instantiate(Resources.Load("Prefabler/_UltiBombaPatlat")) as GameObject;
        _bulletEffect2.transform.position = TeroristBen.transform.position;
        _bulletEffect2.transform.rotation = TeroristBen.transform.rotation;
        GM.Puan += OlumPuani;
        GM.UltiPuani += 0.02f;
        GameObject Patlama = Instantiate(Resources.Load("Sesler/OlmeSesi/_BombaPatlaSes")) as GameObject;
        Patlama.transform.position = TeroristBen.transform.position;
        SallaMolotof();
        Destroy(TeroristBen);
    }
    public void AtesKeles1El()
    {
        // Once GM.OyunBitti is set, fire requests are ignored.
        if (!GM.OyunBitti)
        {
          
            // A random delay of 0.1 to 0.2 s is added to each shot; with the two 0.2 s steps that
            // follow, the projectile appears 0.3 to 0.4 s after this call.
            Invoke("MzzleSes", Random.Range(0.1f, 0.2f));
        }
    }
    public void MzzleSes()
    {
       
        Atesle();
        // Instantiate with no position places MolotofSalla at the pose stored in the prefab.
        Instantiate(MolotofSalla);
    }


}
