/*
 * Simulated time is advanced with Run("wait ...") after a scene starts, and the results are read
 * from Advertisement.Shown, Engine.Log, GUI.Labels and transforms. The checks cover the timed ads,
 * the interstitial log lines, the FPS label text and how the main camera follows the player.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The timed ads, the FPS label and the camera follow.</summary>
public class AdsCameraTests : Harness
{
    [Fact]
    public void AdsShowAtStartEveryTenMinutesAndInterstitialsEveryFive()
    {
        // The waits add up to 0.1, 299.5, 300.5, 324.5, 325.5, 599.5 and 600.5 s. The first ad
        // shows at start, the interstitial loads between 299.5 and 300.5 s and opens between 324.5
        // and 325.5 s, and the second ad shows between 599.5 and 600.5 s.
        Start("Intro");
        Run("wait 0.1");
        Assert.Equal(1, Advertisement.Shown);
        Run("wait 299.4");
        Assert.Equal("AnaMenu", Engine.LoadedScene);
        Assert.NotNull(GameObject.Find("Reklam10DK"));
        Assert.DoesNotContain("HandleInterstitialLoaded event received.", Engine.Log);
        Run("wait 1");
        Assert.Contains("HandleInterstitialLoaded event received.", Engine.Log);
        Run("wait 24");
        Assert.DoesNotContain("HandleInterstitialOpened event received", Engine.Log);
        Run("wait 1");
        Assert.Contains("HandleInterstitialOpened event received", Engine.Log);
        Run("wait 274");
        Assert.Equal(1, Advertisement.Shown);
        Run("wait 1");
        Assert.Equal(2, Advertisement.Shown);
    }

    [Fact]
    public void NoAdIsShownWhileNoneIsReady()
    {
        Start("Intro");
        // Ready is cleared before any time passes, so the start check already finds no ad. The 601
        // s wait also covers the ten-minute mark.
        Advertisement.Ready = false;
        Run("wait 601");
        Assert.Equal(0, Advertisement.Shown);
    }

    [Fact]
    public void FpsLabelReadsTheFrameTimeAndTheCameraKeepsItsOffset()
    {
        Start();
        Localization.language = "English";
        ObscuredPrefs.SetInt("Egitim", 1);
        Engine.LoadScene("Oyun");
        Run("wait 2");
        // 20.0 ms per frame and 50 fps both match the 0.02 s steps that Run waits in.
        Assert.Contains("20.0 ms (50 fps)", GUI.Labels);

        Transform kamera = Find("MainCamera").transform;
        Find("Mahluk").transform.position = new Vector3(5, 0, 0);
        Run("wait 0.02");
        // After one 0.02 s step the camera has covered only about a tenth of the 5-unit move, so
        // it eases toward the target. Three seconds later it rests at the target plus the (0, 8,
        // -10) offset. The positions are compared as strings, so only the printed digits have to
        // match.
        Assert.InRange(kamera.position.x, 0.4f, 0.6f);
        Run("wait 3");
        Assert.Equal(new Vector3(5, 8, -10).ToString(), kamera.position.ToString());
    }
}
