/*
 * Startup scene script. It holds build-target flags and app identifiers as constants. Start stores
 * a preference, loads a shared font and starts GotoIngame. After one second GotoIngame reads two
 * anchor objects' positions into DotsManager's static screen bounds, then loads the "Main" scene,
 * so those bounds are set before that scene runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDKsInit : MonoBehaviour
{
    /// <summary>
    /// Compile-time build flags; only the Google build flag is true.
    /// </summary>
    public const bool isIOSBuild = false;
    public const bool isGoogleBuild = true;
    public const bool isAmazonBuild = false;
    public const bool isSamsungBuild = false;

    public static readonly string SAMSUNG_CONTENT_ID = "YOUR_SAMSUNG_CONTENT_ID";
    public static readonly string BUNDLE_ID = "com.zenlato.DDAB";
    public static readonly string ITUNES_ID = "YOUR_ITUNES_ID";

    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";

    public const string APPCENTER_LINK = "https://www.facebook.com/appcenter/YOUR_FACEBOOK_APP_ID";
    public const string ICON_LINK = "https://sites.google.com/site/zenlatoicons/DDAB_icon.jpg";

    const string GCM_PROJECT_NUMBER = "YOUR_GCM_PROJECT_NUMBER";

    const string FACEBOOK_PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";

    const string GOOGLE_PLAY_LINK = "https://play.google.com/store/apps/details?id=com.zenlato.DDAB";

    public const string APP_NAME = "'Dots & Boxes - Multiplayer' on iOS and Android";
    public GameObject anchorTopLeft;
    public GameObject anchorBottomRight;

    /// <summary>
    /// Static so scripts in later scenes can use the font after this scene unloads.
    /// </summary>
    public static UIFont rockBFont;
    private void Awake()
    {
    }

    void Start()
    {
        Debug.Log("profile id set");
        // Written under the "GA_ID" key each time Start runs.
        PlayerPrefs.SetString("GA_ID", "YOUR_GA_ID");
        

        rockBFont = Resources.Load("RockFont", typeof(UIFont)) as UIFont;

        StartCoroutine(GotoIngame());
    }
    IEnumerator GotoIngame()
	{
		yield return new WaitForSeconds(1.0f);
        
        // The top-left anchor gives the left and top bounds and the bottom-right anchor the right
        // and bottom, in NGUI local coordinates.
        DotsManager.SCREEN_LEFT_NGUI = anchorTopLeft.transform.localPosition.x;
        DotsManager.SCREEN_TOP_NGUI = anchorTopLeft.transform.localPosition.y;
        DotsManager.SCREEN_RIGHT_NGUI = anchorBottomRight.transform.localPosition.x;
        DotsManager.SCREEN_BOTTOM_NGUI = anchorBottomRight.transform.localPosition.y;
        // The casts truncate: with left -400.5, right 400 and top 300, bottom -300, width is
        // (int)800.5 = 800 and height is 600.
        DotsManager.SCREEN_WIDTH_NGUI = (int)(DotsManager.SCREEN_RIGHT_NGUI - DotsManager.SCREEN_LEFT_NGUI);
        DotsManager.SCREEN_HEIGHT_NGUI = (int)(DotsManager.SCREEN_TOP_NGUI - DotsManager.SCREEN_BOTTOM_NGUI);
        Debug.Log("NGUI dimensions:" + DotsManager.SCREEN_WIDTH_NGUI + ":" + DotsManager.SCREEN_HEIGHT_NGUI);

        Debug.Log("Dimensions:" + DotsManager.SCREEN_LEFT_NGUI + ":" + DotsManager.SCREEN_TOP_NGUI + ":" + DotsManager.SCREEN_RIGHT_NGUI + ":"+ DotsManager.SCREEN_BOTTOM_NGUI);

        Application.LoadLevel("Main");
		
    }
}
