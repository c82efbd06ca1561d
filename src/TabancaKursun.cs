/*
 * Pistol bullet that, on entering a trigger tagged Terorist, BOSS_1 or BOSS_2, spawns KanFx at its
 * own position and destroys itself.
 */
using UnityEngine;

public class TabancaKursun : MonoBehaviour
{

    public int[] Damage;

    public GameObject KanFx;



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        // Colliders with any other tag are ignored, and the bullet carries on.
        if (other.gameObject.tag == "Terorist" || other.gameObject.tag == "BOSS_1" || other.gameObject.tag == "BOSS_2")
        {
            Debug.Log("Atak");
            Instantiate(KanFx, gameObject.transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
