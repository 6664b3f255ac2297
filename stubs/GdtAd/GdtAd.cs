// Stand-in for the GDT ad SDK's component: ad services are not rebuilt. It shows no ad;
// it prints which ad was asked for and where, and keeps the last request.
using UnityEngine;

public class GdtAd : MonoBehaviour
{
    public string LastAd;

    public void ShowBannerAd(int pos)
    {
        Show("banner at position " + pos);
    }

    public void ShowInterstitialAd()
    {
        Show("interstitial");
    }

    public void ShowWallAd()
    {
        Show("wall");
    }

    void Show(string ad)
    {
        LastAd = ad;
        Debug.Log("ad: " + ad);
    }
}
