/*
 * Shows one boss entry in a boss-league list as unlocked and selectable when its "BOSS"+ID prefs
 * value is 1, and keeps its highlight in step with the SecilenID shared through BossligHandler,
 * which OnClick sets.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossLig_Unlocker : MonoBehaviour
{
    public int ID;
    public UITexture BossIcon;
    public GameObject Kilit;
    bool SeciliBen;
    public BossligHandler Blig;
    public GameObject FightButon;
    void Start()
    {
      if(ObscuredPrefs.GetInt("BOSS"+ID) == 1)
        {
            BossIcon.color = Color.white;
            Destroy(Kilit);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // This lookup replaces any Inspector value each frame; OnClick relies on Blig being set by
        // it.
        Blig = FindObjectOfType<BossligHandler>();
     if(SeciliBen && ObscuredPrefs.GetInt("BOSS" + ID) == 1 && Blig.SecilenID == ID)
        {
            GetComponent<UISprite>().color = Color.green;
            FightButon.transform.position = transform.position;
        }
        else if(!SeciliBen && ObscuredPrefs.GetInt("BOSS" + ID) == 1)
        {
            GetComponent<UISprite>().color = Color.white;
            SeciliBen = false;
          
        }
        // Once another entry is selected, this clears the flag, so the next frame turns this entry
        // white again.
        if (Blig.SecilenID != ID)
        {
            SeciliBen = false;
        }


    }

    void OnClick()
    {
        SeciliBen = true;
        Blig.SecilenID = ID;
        Debug.Log("BOSS"+ID);
    }
}
