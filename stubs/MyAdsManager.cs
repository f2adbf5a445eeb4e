// Stand-in for the game's ad manager: ad services are not rebuilt here, so an interstitial is only
// reported as shown.
using UnityEngine;

public class MyAdsManager
{
    public static MyAdsManager instance = new MyAdsManager();

    public void ShowStaticInterstitial()
    {
        Debug.Log("Interstitial shown");
    }
}
