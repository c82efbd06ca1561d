/*
 * Spawns a fire prefab where the bottle lands and destroys the bottle, on hitting either ground
 * tagged Yer or the player.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;

using UnityEngine.UI;

public class MolotofCarptiBerko : MonoBehaviour
{
    public GameObject AtesPref;
    void Start()
    {

    }

    void Update()
    {

    }


    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Yer" || collision.gameObject.tag=="Player")
        {

            // The fire uses the prefab's rotation rather than the bottle's.
            Instantiate(AtesPref, transform.position, AtesPref.transform.rotation);

            Destroy(gameObject);
        }

    }
}
