/*
 * Starts a boss league fight. BossFight stores the chosen ID under BossLigiFight, then both menus
 * animate; 0.25 seconds later, game mode 2 is saved and the Oyun scene loads.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossligHandler : MonoBehaviour {
	
	public int SecilenID;
	public TweenAlpha GizlenecekMenu;
	public TweenAlpha GizlenecekMenu2;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void BossFight()
    {
        ObscuredPrefs.SetInt("BossLigiFight", SecilenID);
        BossFightBaslat();

    }
	public void BossFightBaslat()
	{
		GizlenecekMenu.PlayReverse();
		GizlenecekMenu2.PlayForward();
		Invoke("Bfbaslat", 0.25f);
    }
	void Bfbaslat()
	{
		ObscuredPrefs.SetInt("OyunModu", 2);
        Application.LoadLevel("Oyun");
	}
}
