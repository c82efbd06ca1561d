/*
 * Spawns one boss prefab at SpawnPoz when the scene starts, picked by the fight number stored
 * under the "BossLigiFight" key in ObscuredPrefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossFightSpawner : MonoBehaviour
{
    public int FightId;
    public Transform SpawnPoz;
    void Start()
    {
        // The stored value replaces any FightId set in the Inspector; a value outside 1 through 8
        // matches no branch, so no boss spawns.
        FightId = ObscuredPrefs.GetInt("BossLigiFight");
        if (FightId == 1)
        {
            // Quaternion.identity means the boss ignores SpawnPoz's rotation and takes only its
            // position.
            Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_1"),SpawnPoz.position,Quaternion.identity);
        }
        else if (FightId == 2)
        {
            Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_2_FAKO"),SpawnPoz.position,Quaternion.identity);
        }
        else if (FightId == 3)
        {
            Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_3_Tivorlu"),SpawnPoz.position,Quaternion.identity);
        }
        else if(FightId==4)
        {
            Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_4_Maymun"),SpawnPoz.position,Quaternion.identity);
        }
        else if (FightId == 5)
        {
            Instantiate(Resources.Load("Prefabler/BOSSLAR/BOSS_BorkinElvon"),SpawnPoz.position,Quaternion.identity);
        }
        else if (FightId == 6)
        {
            Instantiate(Resources.Load("Prefabler/BOSSLAR/Boss_6_Cihatci"),SpawnPoz.position,Quaternion.identity);
        }
        else if (FightId == 7)
        {
            Instantiate(Resources.Load("Prefabler/BOSSLAR/Boss_7_KarayilanOC"),SpawnPoz.position,Quaternion.identity);
        }
        else if (FightId == 8)
        {
            Instantiate(Resources.Load("Prefabler/BOSSLAR/Bos_Apollo_8"),SpawnPoz.position,Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
