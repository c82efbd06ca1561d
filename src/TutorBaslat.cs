/*
 * Runs the tutorial as a fixed sequence of panels and enemies. Start hides music, the pause
 * button, both attack buttons and F16Saldirisi, then opens the panel after 2 s. Public step
 * methods close the TweenAlpha panel and activate the next tutorial enemy. Update reads
 * GM.TutorOlen to show the next text as it reaches 1 to 4. TutorBitti saves progress, and
 * TutorTamamla hands control to LevelManageri and disables this component.
 */
using UnityEngine;

public class TutorBaslat : MonoBehaviour
{

    public GameObject TutorMenu;
    public TweenAlpha TutorMenusu;
    public DemoRpgGameCS DemoCam;
    public OyunMenejeri GM;
    public GameObject AtakO;
    public GameObject AtakX;
    public GameObject F16Saldirisi;
    public GameObject F16SaldirisiFake;
    /// <summary>
    /// While set, Update disables DemoCam every frame, which holds the camera off until
    /// TutorTamamla clears it.
    /// </summary>
    bool DemoCamKapat;
    public GameObject Tut1;
    public GameObject Tut2;
    public GameObject Tut3_yazi;
    public GameObject Tut4_Yazi;
    public GameObject Tut5_Yazi;
    /// <summary>
    /// tut3 and tutbomb latch true after their text is shown once; tut4 and tut5 are armed by
    /// Teror2At and Teror3At and cleared when shown.
    /// </summary>
    bool tut3;
    bool tut4;
    bool tut5;
    bool tutbomb;
    public GameObject Tut6_Yazi;
    public GameObject Tut_1_Teror;
    public GameObject Tut_2_Teror;
    public GameObject Tut_3_Teror;
    public GameObject Tut_Bomba_Teror;
    public GameObject terorbombasi;

    public GameObject PauseBtn;
    public GameObject Muzik;
    

    // Use this for initialization
    void Start()
    {
        Muzik.SetActive(false);
        PauseBtn.SetActive(false);
        AtakO.SetActive(false);
        AtakX.SetActive(false);
        F16Saldirisi.SetActive(false);
        DemoCamKapat = true;
        Invoke("TutorAcilsin", 2f);
    }
    void Update()
    {
        if (DemoCamKapat)
        {

            DemoCam.enabled = false;
        }
        // Each TutorOlen value shows its text at most once per arming, even though Update runs
        // every frame.
        if (GM.TutorOlen == 1)
        {
            if (!tut3)
            {
                Tut_3();
                tut3 = true;
            }
        }
        if (GM.TutorOlen == 2)
        {
            // Tut_4 only appears when TutorOlen is 2 after Teror2At has armed tut4; if the count
            // reaches 2 first, the text shows as soon as tut4 is set.
            if (tut4)
            {
                Tut_4();
                tut4 = false;
            }
        }
        if (GM.TutorOlen == 3)
        {
            if (tut5)
            {
                Tut_5();
                tut5 = false;
            }
        }
        if (GM.TutorOlen == 4)
        {
            if (!tutbomb)
            {
                Tut_6();
                tutbomb = true;
            }
        }
    }
    void TutorAcilsin()
    {
        // Shows the panel fade; the first step's content is switched on 1 s later.
        TutorMenusu.PlayForward();
        Invoke("Tut_1", 1f);
    }
    void Tut_1()
    {
        Tut1.SetActive(true);
    }
    public void Tut_1_Bitti()
    {
        TutorMenusu.PlayReverse();
        Tut_1_Teror.SetActive(true);
        Invoke("Tut_2", 1f);
    }
    void Tut_2()
    {
        Tut1.SetActive(false);
        Tut2.SetActive(true);
        TutorMenusu.PlayForward();
     
   }
    public void Tut_2Bitti()
    {
        TutorMenusu.PlayReverse();
        // Enables the first attack button; the next text waits for GM.TutorOlen to reach 1.
        AtakO.SetActive(true); 
 

    }
    void Tut_3()
    {
        Tut2.SetActive(false);
        Tut3_yazi.SetActive(true);
        TutorMenusu.PlayForward();
    }
    public void Teror2At()
    {

        TutorMenusu.PlayReverse();
        Tut_2_Teror.SetActive(true);
        tut4 = true;
    }
    void Tut_4()
    {
        Tut3_yazi.SetActive(false);
        Tut4_Yazi.SetActive(true);
        TutorMenusu.PlayForward();
    }
    public void Teror3At()
    {
        Tut_3_Teror.SetActive(true);
        tut5 = true;
        TutorMenusu.PlayReverse();
        AtakX.SetActive(true);
     
    }
    void Tut_5()
    {
        Tut4_Yazi.SetActive(false);
        Tut5_Yazi.SetActive(true);
        TutorMenusu.PlayForward();
    }
    public void f16ac()
    {
        F16SaldirisiFake.SetActive(true);
        Tut_Bomba_Teror.SetActive(true);
        TutorMenusu.PlayReverse();
    }
    public void MilitanBombala()
    {
        terorbombasi.SetActive(true);
        // Swaps the fake attack object for the real F16Saldirisi and activates the bomb.
        F16SaldirisiFake.SetActive(false);
        F16Saldirisi.SetActive(true);
    }
  
    void Tut_6()
    {

        

        Tut5_Yazi.SetActive(false);
        Tut6_Yazi.SetActive(true);
        TutorMenusu.PlayForward();
    }
    public void TutorBitti()
    {
        F16SaldirisiFake.SetActive(false);
        F16Saldirisi.SetActive(true);
        GM.Kaydet();
        // Stores "Egitim" as 1 through ObscuredPrefs after GM.Kaydet has saved the game state.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Egitim", 1);
    }

    public void TutorTamamla()
    {

        TutorMenu.SetActive(false);
        PauseBtn.SetActive(true);
        DemoCamKapat = false;
        DemoCam.enabled = true;
        // Level is set to 1 before LevelManageri is enabled and before the save below.
        GM.Level = 1;
        GetComponent<LevelManageri>().enabled = true;
        GM.Kaydet();
        Muzik.SetActive(true);
        // Disabling this component stops Update, so DemoCam is no longer forced off.
        this.enabled = false;

    }
}
