/*
 * Runs the endless-mode enemy spawn loop. On start it reads a spawn limit from a web request.
 * SpawnKurt then creates one random enemy group per tick at random spawn points. It reschedules
 * itself every SpawnCoolSure seconds until the game manager reports the game over.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;
using System.Collections;
using System;

using UnityEngine.AI;


public class SinirsizModSpawner : MonoBehaviour
{
    OyunMenejeri GM;
    public GameObject Teror1;
    public GameObject Teror1_YereYatan;
    public GameObject Teror_Molotof;
    public GameObject TerorCanliBomba;

    /// <summary>
    /// Needs at least one point, since each spawn indexes this array at random.
    /// </summary>
    public Transform[] SpawnListe;

    public int SpawnLimit;
    [HideInInspector]
    public int SpawnedKurt;

    public float SpawnCoolSure = 1;

    public GameObject Ulti;
    public string urlDb = "http://mahluk.example/serimodslot.php";


    IEnumerator Start()
    {
        GM = FindObjectOfType<OyunMenejeri>();
        Ulti.SetActive(false);

        WWW www = new WWW(urlDb);
        yield return www;

        // On a request error, SpawnLimit keeps its Inspector value.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);

        }
        else
        {
            // An unparsable reply sets SpawnLimit to 0, which equals the starting count and so
            // blocks every spawn.
            int.TryParse(www.text, out SpawnLimit);
            Invoke("Slot", 10);
        }
        
     

       


        // The loop starts whether or not the request succeeded.
        SpawnKurt();
    }

    void Update()
    {

    }

    public void SpawnKurt()
    {
        if (!GM.OyunBitti)
        {

            // Once the count equals the limit, ticks keep polling but create nothing.
            if (SpawnLimit != SpawnedKurt)
            {
                // This integer range gives 0 to 3. Half the time it spawns one Teror1, a quarter
                // of the time two molotov throwers, and a quarter of the time one live bomber.
                int Kur = UnityEngine.Random.Range(0, 4);

                if (Kur == 0)
                {
                    Instantiate(Teror1, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);

                }

                if (Kur == 1)
                {

                    Instantiate(Teror1, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
           

             
                    

                }

                if (Kur ==2 )
                {
                    Instantiate(Teror_Molotof, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                    Instantiate(Teror_Molotof, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
                }

                if(Kur >=3)
                {
                    Instantiate(TerorCanliBomba, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);

                }


                // The count rises by one per pass, even when two enemies were created.
                SpawnedKurt++;
            }


            Invoke("SpawnKurt", SpawnCoolSure);
        }
    }


    void DuzSpawn()
    {
        // Spawns one Teror1 without advancing SpawnedKurt.
        if (SpawnLimit != SpawnedKurt)
        {
           

            Instantiate(Teror1, SpawnListe[UnityEngine.Random.Range(0, SpawnListe.Length)].position, Quaternion.identity);
          



        }



    }




}
