/*
 * Attack button. With Atak2 set, a click calls Atak2. Otherwise Update times each press, and on
 * release a hold longer than 0.15 s calls Atak3 while a shorter one calls Atak1.
 */
using UnityEngine;

public class MahlukObutton : MonoBehaviour {
	public bool Atak2;
	private bool Uzun;
	private bool Saydir;
	private float Sayi;
	private MahlukAnaKontrol mahluk;
	// Use this for initialization
	void Start () {
		mahluk = FindObjectOfType<MahlukAnaKontrol>();
	}
	
	// Update is called once per frame
	void Update () {
	if(Saydir == true && Atak2 == false)
	{
	Sayi += Time.deltaTime;
	}
	}
	
	void OnClick()
	{
	if(Atak2 == true)
	mahluk.Atak2();
	}
	
	void OnPress(bool pressed)
    {
	if(Atak2 == false)
	{
        if (pressed) {
            Sayi = 0.0f;
			Saydir = true;
        } else {
			Saydir = false;
			// A press of exactly 0.15 s passes neither test and triggers no attack.
			if (Sayi > 0.15f) {
				mahluk.Atak3();
			}
            if (Sayi < 0.15f) {
					mahluk.Atak1();
				}
            Sayi = 0.0f;
        }
	}
    }
}
