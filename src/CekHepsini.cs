/*
 * Fetches server-side settings at startup in one coroutine, one request at a time in a fixed
 * order: the leaderboard address, whether announcements are on, the announcement text, whether the
 * series feature is on, and whether warnings show. A failed request only prints its error, and the
 * chain moves on. Later steps read earlier results, so the order matters: the text is applied only
 * if the announcement status reply was aktif, and the warning step reads the SeriAcik value the
 * series step may have set.
 */
using UnityEngine;
using System.Collections;

public class CekHepsini : MonoBehaviour {
	public crLeaderboardsCS Lider;
	public TweenAlpha DuyuruPaneli;
	public UILabel DuyuruLabel;
	public MenuManager Men;
    public string urlDb = "http://gameserver.example/db.php";
	public string urlDuyurular = "http://gameserver.example/duyuruacikmi.php";
	public string Duyuru = "http://gameserver.example/duyuru.php";
	public string basuyarilar = "http://gameserver.example/uyarilar.php";
	public string urlSeri = "http://gameserver.example/seri.php";
	// Use this for initialization
	IEnumerator Start () 
	{
		//--------------------------DB Al-------------------
		WWW www = new WWW(urlDb);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
			// The response body is used as the leaderboard's PHP address, so scores are fetched
			// only after it arrives.
			Lider.onlinePHPURL = string.Empty + www.text;
			Lider.GetScores();
            
        }

        WWW wwwM = new WWW(urlDuyurular);
        yield return wwwM;

        if (!string.IsNullOrEmpty(wwwM.error))
        {
            print(wwwM.error);
        }
        else
        {
			if(wwwM.text == "aktif")
			{
				DuyuruPaneli.PlayForward();
			}
        }
		//--------------------------Duyuru Al-------------------
		WWW wwwMU = new WWW(Duyuru);
        yield return wwwMU;

        if (!string.IsNullOrEmpty(wwwMU.error))
        {
            print(wwwMU.error);
        }
        else
        {
			if(wwwM.text == "aktif")
			{
				DuyuruLabel.text = string.Empty + wwwMU.text;
			}
        }
		//--------------------------Seri Al-------------------
		WWW wwwSeri = new WWW(urlSeri);
        yield return wwwSeri;

        if (!string.IsNullOrEmpty(wwwSeri.error))
        {
            print(wwwSeri.error);
        }
        else
        {
			if(wwwSeri.text == "aktif")
			{
				Men.SeriAcik = 1;
			}
        }

        //--------------------------Uyarı Al-------------------
        WWW wwwbasuyarilar = new WWW(basuyarilar);
        yield return wwwbasuyarilar;

        if (!string.IsNullOrEmpty(wwwbasuyarilar.error))
        {
            print(wwwbasuyarilar.error);
        }
        else
        {
            // Warnings appear only for the Turkish language and an aktif reply. The group shown
            // depends on SeriAcik; for example, 1 shows UyariGrupSeriAcik.
            if (Men.SeriAcik == 0  && Localization.language == "Türkçe" && wwwbasuyarilar.text == "aktif")
            {
                Men.UyariGrupSeriKapali.PlayForward();
            }
            else if (Men.SeriAcik == 1   && Localization.language == "Türkçe" && wwwbasuyarilar.text == "aktif")
            {
                Men.UyariGrupSeriAcik.PlayForward();
            }
            


            print(wwwbasuyarilar.text);
        }


    }

	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
