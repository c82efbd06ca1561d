/*
 * Checks internet access at start and then every 60 real-time seconds by synchronously fetching a
 * web page; if the fetch fails or the first 80 characters lack an expected marker, it plays the
 * tween forward and pauses the game with timeScale 0, otherwise it reverses the tween and resumes.
 */
using System;
using System.Net;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class NetBaglantisi : MonoBehaviour {
	public TweenAlpha NetLazim;
	
	// Use this for initialization
	void Start () {
		NetKontrol();
	}
	
	public void NetKontrol(){		
		string response = GetHtmlFromUri("http://google.com");
		
		if (response == string.Empty){
			NetLazim.PlayForward();
            Time.timeScale = 0f;
		}
		else if (!response.Contains("schema.org/WebPage")){
			NetLazim.PlayForward();
            Time.timeScale = 0f;
        }
        else{					
			NetLazim.PlayReverse();
            Time.timeScale = 1f;
        }
		
		StartCoroutine(NetKontrolBekle(60f));
	}
	
	IEnumerator NetKontrolBekle(float sure){
		// Real time is used because timeScale may be 0 here, which would stall a scaled wait such
		// as WaitForSeconds.
		float bitis = Time.realtimeSinceStartup + sure;
		while (Time.realtimeSinceStartup < bitis) {
			yield return null;
		}
		NetKontrol();
	}
	
	public string GetHtmlFromUri(string resource){
    string result = string.Empty;
    
    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
    try {
        using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse()) {
            // Statuses from 200 to 298 count as success; any other status returns an empty string,
            // which the caller treats as offline.
            bool isSuccess = ((int)resp.StatusCode < 299) && ((int)resp.StatusCode >= 200);
            if (isSuccess) {
                using (StreamReader sr = new StreamReader(resp.GetResponseStream())) {
                    char[] cs = new char[80];
                    // At most 80 characters are read; a shorter read leaves '\0' characters
                    // padding the result.
                    sr.Read(cs, 0, cs.Length);
                    foreach (char ch in cs) {
                        result += ch;
                    }
                }
            }
        }
   	}
   	catch {
		return string.Empty;
   	}
    return result;
	}
}
