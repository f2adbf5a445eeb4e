/*
 * Handles the NGUI menu callbacks: main menu, board selection, opponent and difficulty choice, and
 * end-of-game buttons. Choices such as grid size, game type, difficulty and friend name are
 * written into DotsManager's static fields. Screen changes and game actions are forwarded to the
 * DotsManager component that Start finds in the scene. Start must run before any callback that
 * uses dotsManagerScript. The rollover methods highlight the current choice by resetting every
 * related button to the base texture and then giving the chosen one the rollover texture.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour
{
	private GameObject dotsManager;
	private DotsManager dotsManagerScript;

	//BUTTON TEXTURES
	public GameObject buttonVsFriend;
	public GameObject buttonVsGhost;
    public GameObject levelEasy;
    public GameObject levelTough;
    public GameObject levelButtonBG;
	public GameObject nameInput;
    public UILabel difficultyLabel;
    private Texture redButtonBaseOpponent;
	private Texture redButtonRolloverOpponent;
    private Texture redButtonBaseLevel;
    private Texture redButtonRolloverLevel;
    /// <summary>
    /// Time.time of the last shown interstitial, in seconds; it starts at 0, so no interstitial can
    /// show in the first 40 seconds.
    /// </summary>
    private float lastTime = 0.0f;
    public UILabel debugArea;
    
    void Start()
    {
        // Looked up by object name; every navigation callback below goes through this component.
        dotsManager = GameObject.Find("DotsManager");
        dotsManagerScript = dotsManager.GetComponent<DotsManager>();
        if (dotsManager == null)
		{
			Debug.LogError ("DotsManager not found in scene");
		}

        // Base textures mark unselected buttons and rollover textures mark the selected one;
        // opponent and level buttons load the same two assets into separate fields.
        redButtonBaseOpponent = Resources.Load("ButtonRed", typeof(Texture)) as Texture;
        redButtonRolloverOpponent = Resources.Load("ButtonRedActive", typeof(Texture)) as Texture;

        redButtonBaseLevel = Resources.Load("ButtonRed", typeof(Texture)) as Texture;
        redButtonRolloverLevel = Resources.Load("ButtonRedActive", typeof(Texture)) as Texture;

        // Each time this menu starts, the grid size is reset to 5x5, whatever was chosen before.
        DotsManager.CURR_GRID_SIZE = DotsManager.GRID_5x5;
    }
    
    
    void OnGUI()
    {
  
    }


    public void SetRollover(string button)
    {
    }


    #region ON BOARD SELECTION CLICKS
    /// <summary>
    /// Each grid handler only stores the size in a static field; nothing is built until OnGoClick
    /// calls Init.
    /// </summary>
    public void OnGrid3x3Click()
	{
		SetRollover ("Button_3x3");
		DotsManager.CURR_GRID_SIZE = DotsManager.GRID_3x3;
		Debug.Log ("OnGrid3x3Click");
	}
	
	public void OnGrid4x4Click()
	{
		SetRollover ("Button_4x4");
		DotsManager.CURR_GRID_SIZE = DotsManager.GRID_4x4;
		Debug.Log ("OnGrid4x4Click");
	}
	
	public void OnGrid5x5Click()
	{
		SetRollover ("Button_5x5");
		DotsManager.CURR_GRID_SIZE = DotsManager.GRID_5x5;
		Debug.Log ("OnGrid5x5Click");
	}
    
    public void OnBackPressed()
    {
        Debug.Log("OnBackPressed");        
        dotsManagerScript.HideBoardSelection();
        dotsManagerScript.ShowMainMenu();
    }
	
	public void OnGrid6x6Click()
	{
		SetRollover ("Button_6x6");
		DotsManager.CURR_GRID_SIZE = DotsManager.GRID_6x6;
		Debug.Log ("OnGrid6x6Click");
	}
	
	public void OnGrid7x7Click()
	{
		SetRollover ("Button_7x7");
		DotsManager.CURR_GRID_SIZE = DotsManager.GRID_7x7;
		Debug.Log ("OnGrid7x7Click");
	}
    #endregion

    #region ON MATCHED CLICK

    public void OnBackFromWaitingForOpponent()
	{
		if (DotsManager.GAME_TYPE == DotsManager.GAME_TYPES.MULTI_PLAYER)
		{
			
		}
	}
	#endregion


	/// <summary>
	/// The grid size, game type and level must already be stored before this, because Init is
	/// called right after the selection screen is hidden.
	/// </summary>
	public void OnGoClick()
	{
        Debug.Log("OnGoClick:" + DotsManager.CURR_GRID_SIZE);
        dotsManagerScript.HideBoardSelection();
        dotsManagerScript.Init();
	}
    
    #region WIN Scene clicks
    public void OnRestartButtonClick()
    {
        Debug.Log("OnRestartButtonClick");
        dotsManagerScript.RestartGame();
    }
    
    public void OnResumeButtonClick()
    {
        Debug.Log("OnResumeButtonClick");

        dotsManagerScript.ResumeGame();
    }
    
    public void OnMainMenuButtonClick()
    {
        Debug.Log("OnMainMenuButtonClick");
        // The current game is discarded before the main menu is shown.
        dotsManagerScript.TrashCurrentGame();
        dotsManagerScript.ShowMainMenu();
    }
	public void OnFacebookShareClicked()
	{
        dotsManagerScript.ShowShareDialog();
	}

    public void OnMoreGamesButtonClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ZenlaTo");
    }

    /// <summary>
    /// Shows at most one interstitial per 40 seconds: a call at 45 s shows one and sets lastTime to
    /// 45, a call at 70 s is skipped because only 25 s have passed, and a call at 90 s shows again.
    /// </summary>
    public void ShowInterstitial()
    {
        float currTime = Time.time;

        if ((currTime - lastTime) > 40f)
        {
            lastTime = currTime;
            MyAdsManager.instance.ShowStaticInterstitial();
        }
    }
    #endregion

    public void OnHighScoresClick()
	{
		Debug.Log ("OnHighScoresClick");
        
	}
	
	private void OnGetScores (string str, object obj)
	{
		Debug.Log ("zinga: OnGetScores1:" + str);
		
		Debug.Log ("zinga: OnGetScores2:" + obj);
	}
	
	public void OnHelpClick ()
	{
    }

    private void completionHandler(string error, object result)
    {
        
    }


    /// <summary>
    /// Opens board selection and refreshes the opponent highlights before hiding the main menu.
    /// </summary>
    public void OnSinglePlayerClick()
	{
        dotsManagerScript.ShowBoardSelection();
		SetRolloverForGhostFriend ();
		dotsManagerScript.HideMainMenu();
    }
	/// <summary>
	/// Both opponent buttons go back to the base texture first; then only VS_FRIEND keeps its type
	/// and shows the name input, while any other type, including MULTI_PLAYER, is forced to
	/// VS_GHOST and shows the difficulty controls.
	/// </summary>
	public void SetRolloverForGhostFriend()
	{
		if (redButtonBaseOpponent) 
		{
			Debug.Log("redButtonBaseOpponent:"+redButtonBaseOpponent);
		}
		buttonVsFriend.GetComponent<UITexture> ().mainTexture = redButtonBaseOpponent;
		buttonVsGhost.GetComponent<UITexture> ().mainTexture = redButtonBaseOpponent;

		if (DotsManager.GAME_TYPE == DotsManager.GAME_TYPES.VS_FRIEND) 
		{
			Debug.Log ("SetRolloverForGhostFriend:vsfriend");
			levelEasy.SetActive(false);
			levelTough.SetActive(false);
            difficultyLabel.enabled = false;
            levelButtonBG.SetActive(false);
			nameInput.SetActive(true);
			buttonVsFriend.GetComponent<UITexture>().mainTexture = redButtonRolloverLevel;
		}
		else 
		{
			DotsManager.GAME_TYPE = DotsManager.GAME_TYPES.VS_GHOST;

            nameInput.SetActive(false);
            levelEasy.SetActive(true);
			levelTough.SetActive(true);
            difficultyLabel.enabled = true;
            levelButtonBG.SetActive(true);

			buttonVsGhost.GetComponent<UITexture>().mainTexture = redButtonRolloverLevel;

			SetRolloverForLevel();
		}
	}
	
	/// <summary>
	/// Any CURR_LEVEL other than exactly "Easy", such as "Hard", highlights the tough button.
	/// </summary>
	public void SetRolloverForLevel()
	{
		levelButtonBG.SetActive (true);
        difficultyLabel.enabled = true;

        levelEasy.GetComponent<UITexture> ().mainTexture = redButtonBaseLevel;
		levelTough.GetComponent<UITexture> ().mainTexture = redButtonBaseLevel;
		
		if (DotsManager.CURR_LEVEL == "Easy") 
		{
			Debug.Log("Set for easy");
			levelEasy.GetComponent<UITexture>().mainTexture = redButtonRolloverLevel;
		}
		else 
		{
			Debug.Log("Set for tough");
			levelTough.GetComponent<UITexture>().mainTexture = redButtonRolloverLevel;
		}
	}


	public void OnVsGhostClick()
	{
		// The type is set before refreshing, so SetRolloverForGhostFriend takes its ghost branch.
		DotsManager.GAME_TYPE = DotsManager.GAME_TYPES.VS_GHOST;

        SetRolloverForGhostFriend ();
		SetRolloverForLevel ();
		nameInput.SetActive(false);
	}
	
	public void OnVsFriendClick()
	{
		// Setting VS_FRIEND first makes SetRolloverForGhostFriend take its friend branch, which
		// also hides the level background.
		DotsManager.GAME_TYPE = DotsManager.GAME_TYPES.VS_FRIEND;
		nameInput.SetActive(true);
		levelEasy.SetActive(false);
		levelTough.SetActive(false);
        difficultyLabel.enabled = false;
        SetRolloverForGhostFriend ();
	}
	
	public void OnNameInput()
	{
		// UIInput.current is set by NGUI only while an input event is being handled, so this works
		// only as an input callback.
		DotsManager.friendName = UIInput.current.value;
	}
	
	public void OnEasyClick()
	{
		DotsManager.CURR_LEVEL = "Easy";
		SetRolloverForLevel ();
	}
    public void OnPrivacyPolicyClicked()
    {
        Debug.LogError("OnPrivacyPolicyClicked");
        Application.OpenURL("https://sites.google.com/site/zenlato/privacypolicy");
    }

    public void OnToughClick()
	{
		DotsManager.CURR_LEVEL = "Hard";
		SetRolloverForLevel ();
	}

	/// <summary>
	/// Maps the popup's text to a grid handler; any other value leaves CURR_GRID_SIZE unchanged.
	/// </summary>
	public void PopupListValueChange () 
	{		
		Debug.Log("list:"+UIPopupList.current.value);
		if (UIPopupList.current.value == "3x3")
		{
			OnGrid3x3Click ();
		}
		else if (UIPopupList.current.value == "4x4")
		{
			OnGrid4x4Click ();
		}
		else if (UIPopupList.current.value == "5x5")
		{
			OnGrid5x5Click ();
		}
		else if (UIPopupList.current.value == "6x6")
		{
			OnGrid6x6Click ();
		}
		else if (UIPopupList.current.value == "7x7")
		{
			OnGrid7x7Click ();
		}
	}

    public void OnRateUsClicked()
    {
        Debug.Log("OnRateUsClicked");
        // Opens the store page built from SDKsInit.BUNDLE_ID.
        Application.OpenURL("market://details?id=" + SDKsInit.BUNDLE_ID);
    }

    public void OnMultiPlayerClick()
    {
        // Resets the flag for both players having joined and sets the game type; no screen is
        // changed here.
        DotsManager.BothPlayersIn = false;
        DotsManager.GAME_TYPE = DotsManager.GAME_TYPES.MULTI_PLAYER;
    }
}
