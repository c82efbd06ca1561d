/*
 * Shows the live score every frame and submits it with a player name to the leaderboard. The name
 * input fades either way.
 */
using UnityEngine;
using InfimaGames.LowPolyShooterPack;
using System;

using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using CodeStage.AntiCheat.Common;



using UnityEngine.EventSystems;



public class SinirsizModSkor : MonoBehaviour
{
    OyunMenejeri GM;

    crLeaderboardsCS Leaderboard;

    private ObscuredInt SkorFinal;



    public UIInput Isim;


    public TweenAlpha InptAlpha;

    private ObscuredInt SkorRandom;

    public UILabel PuanFnl;
    void Start ()
    {
        GM = FindObjectOfType<OyunMenejeri>();
        Leaderboard = FindObjectOfType<crLeaderboardsCS>();

        // This random offset of 1 to 9998 is added when the final score is stored and subtracted
        // on submit. For example, Puan 120 plus 500 stores 620 and sends 120.
        SkorRandom = UnityEngine.Random.Range(1, 9999);
    }

    void Update ()
        {
        PuanFnl.text = "" + GM.Puan;

    }


    public void SkorGonder()
    {
        if (GM.Puan>0)
        {

            SkorFinal = GM.Puan + SkorRandom;


            // A blank name gets a generated one before submitting.
            if (Isim.value ==string.Empty)
            {
                Isim.value = "Mahluk " + UnityEngine.Random.Range(0, 99999);
            }

            Leaderboard.SubmitScore(Isim.value, SkorFinal-SkorRandom);

            InptAlpha.PlayForward();
        }
        else
        {
            // A zero or negative score skips submission but still plays the fade.
            InptAlpha.PlayForward();
        }
    }
}
