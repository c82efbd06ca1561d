// Stand-ins for two store assets: crLeaderboardsCS (the online leaderboard, replaced: it reads and
// sends scores over HTTP at onlinePHPURL) and DemoRpgGameCS (the RPG camera, plain: its two banks).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class crLeaderboardsCS : MonoBehaviour
{
    public string onlinePHPURL = "";

    /// <summary>The scores last read, best first.</summary>
    public List<(string Name, int Score)> Scores = new List<(string, int)>();

    /// <summary>Reads the list at onlinePHPURL: one "name<TAB>score" a line.</summary>
    public void GetScores()
    {
        WWW www = new WWW(onlinePHPURL);
        if (!string.IsNullOrEmpty(www.error)) { Debug.Log(www.error); return; }
        Scores = www.text.Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Split('\t'))
            .Where(p => p.Length == 2 && int.TryParse(p[1], out _))
            .Select(p => (p[0], int.Parse(p[1])))
            .OrderByDescending(s => s.Item2)
            .ToList();
    }

    public void SubmitScore(string name, int score)
    {
        WWW www = new WWW(onlinePHPURL + "?name=" + Uri.EscapeDataString(name) + "&score=" + score);
        if (!string.IsNullOrEmpty(www.error)) Debug.Log(www.error);
        else GetScores();
    }
}

public class DemoRpgGameCS : MonoBehaviour
{
    public float camFarBank = 60f;
    public float camCloseBank = 25f;
}
