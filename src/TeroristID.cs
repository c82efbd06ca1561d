/*
 * Holds a single integer ID set in the Inspector.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;


using UnityEngine.UI;

public class TeroristID : MonoBehaviour
{

    public int ID;
}
