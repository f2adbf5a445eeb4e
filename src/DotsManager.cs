/*
 * Runs a dots-and-boxes match on an NGUI screen. Start looks up the panels and labels by name, and
 * Init lays out a square grid of dots and numbered lines sized to the screen and keeps a list of
 * lines still free. When a line is taken, UpdateFixedLinesArray removes it from that list, checks
 * a per-grid adjacency table to see whether it closed one or two boxes, credits each box to the
 * player or the computer, and passes the turn only if nothing closed. Against the computer, Update
 * asks the AI for a line on the opponent's turn, blinks it for some frames and then commits it.
 * When every box is filled, the session score is added to a stored total and a game-over coroutine
 * shows the result and a star rating. Init relies on the objects Start found, and it clears the
 * previous board before building a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ArabicSupport;

/// <summary>
/// Static fields are shared by every instance and keep their values across Init calls, so the game
/// type, grid size, level, names and totals set before Init decide how the next match is built.
/// </summary>
public class DotsManager : MonoBehaviour {

  /// <summary>
  /// NONE is the starting value. Init switches title labels only for the other three types, and
  /// Update lets the computer move only in VS_GHOST.
  /// </summary>
  public enum GAME_TYPES {
		VS_GHOST,
		VS_FRIEND,
		MULTI_PLAYER,
		NONE
	}

	/// <summary>
	/// Line orientation passed to LineBetweenDots. In DrawDotsAndGrid a VERTICAL line gets its
	/// width and height swapped and is rotated 90 degrees.
	/// </summary>
	private const int HORIZONTAL = 0;
	private const int VERTICAL = 1;

	/// <summary>
	/// The only two values ChangeTurn switches TURN between; Update starts a computer move only
	/// when TURN equals OPPONENT_TURN.
	/// </summary>
	public const int PLAYER_TURN = 1;
	public const int OPPONENT_TURN = 2;

	/// <summary>
	/// Passed as Doer with each taken line, to pick which box counter and score label
	/// UpdationsOnBoxFormed raises.
	/// </summary>
	public static readonly int DOER_AI = 0;
	public static readonly int DOER_PLAYER = 1;

	
	/// <summary>
	/// These are indices, not sizes: Init maps GRID_3x3 through GRID_7x7 (0 to 4) to 3 through 7
	/// blocks per side and picks the matching connection table.
	/// </summary>
	public static readonly int GRID_3x3 = 0;
	public static readonly int GRID_4x4 = 1;
	public static readonly int GRID_5x5 = 2;
	public static readonly int GRID_6x6 = 3;
	public static readonly int GRID_7x7 = 4;
	
	/// <summary>
	/// Chosen before Init; Init overrides it with GRID_5x5 for MULTI_PLAYER, and the override stays
	/// in this static afterwards.
	/// </summary>
	public static int CURR_GRID_SIZE = GRID_3x3;
	/// <summary>
	/// Passed to the AI through SetDifficulty at the end of each Init, after the new AI object is
	/// made.
	/// </summary>
	public static string CURR_LEVEL = "Easy";

	public static float SCREEN_LEFT_NGUI;
	public static float SCREEN_RIGHT_NGUI;
	public static float SCREEN_TOP_NGUI;
	public static float SCREEN_BOTTOM_NGUI;
	
	/// <summary>
	/// Filled by GameObject.Find in Start and switched on and off by the show, hide, pause and
	/// game-over methods.
	/// </summary>
	private GameObject mainMenu;
	private GameObject gameOver;
	private GameObject boardSelection;
	/// <summary>
	/// Public for the Inspector, but Start replaces any assigned value with the object found by the
	/// name "Panel-PauseMenu".
	/// </summary>
	public GameObject pauseMenu;
	
	public UIFont rock;
	
	
	public GameObject dotsParent;
	public GameObject linesParent;
	public GameObject boxesParent;
	public GameObject ingameElements;
	public GameObject hud;
	
	/// <summary>
	/// Init enables the UILabel on exactly one of these three titles for VS_GHOST, VS_FRIEND and
	/// MULTI_PLAYER; with NONE all three keep their current state.
	/// </summary>
	public GameObject titleLabelSinglePlayer;

	public GameObject titleLabelMultiPlayer;
	
	public GameObject titleLabelPass_Play;
	
	public GameObject playerLabel;
	public GameObject opponentNameLabel;
		
	/// <summary>
	/// GameOver enables one of these two labels; a tie enables resultYouLost.
	/// </summary>
	public UILabel resultYouLost;
	public UILabel resultYouWon;
	
	/// <summary>
	/// Read in Start to stretch both backgrounds and in Init to size the grid, so they must be
	/// assigned before either runs; otherwise they stay 0.
	/// </summary>
	public static float SCREEN_WIDTH_NGUI;
	public static float SCREEN_HEIGHT_NGUI;
	
	/// <summary>
	/// Loaded from PlayerPrefs in Start and written to the player label in Init, passed through
	/// ArabicFixer.Fix when the stored language is not "english".
	/// </summary>
	public static string USER_NAME = "me";

	/// <summary>
	/// Local positions read once in Start; ChangeTurn and Init move turnSprite between them to mark
	/// whose move it is.
	/// </summary>
	private Vector3 playerAvatarPos;
	private Vector3 opponentAvatarPos;
	private GameObject turnSprite;
	public static Texture USER_PROFILE_PIC;

	/// <summary>
	/// SCORE_TOTAL is loaded from and saved to the "SCORE_TOTAL" pref. SCORE_SESSION is 100 per box
	/// the player closes in the current match and is reset to 0 by Init.
	/// </summary>
	public static uint SCORE_TOTAL = 0;
	public static uint SCORE_SESSION = 0;

	private GameObject playerAvatar;
	
	private UILabel playerScore;
	private UILabel opponentScore;
	
	public static bool BothPlayersIn;

	private GameObject BG;
	
	private GameObject ingameBG;
	
	/// <summary>
	/// Replaced with a new AI bound to this manager on every Init, so no AI state carries over
	/// between matches.
	/// </summary>
	private AI _aI;

	public static GAME_TYPES GAME_TYPE = GAME_TYPES.NONE;

	public static string USER_FB_ID = string.Empty;

	public static int numOfStars = 0;

	public static bool isps;

	public static Texture bgImage;

	/// <summary>
	/// File name passed to Application.CaptureScreenshot two seconds after the last box is filled.
	/// </summary>
	public static string screenshotFilename = "someScreenshot.png";
	
	/// <summary>
	/// Shown as the opponent's name in VS_FRIEND and MULTI_PLAYER games and built into several
	/// share strings.
	/// </summary>
	public static string friendName = "friend";

	/// <summary>
	/// Static and holding PLAYER_TURN or OPPONENT_TURN. Init resets it to PLAYER_TURN for every
	/// type except MULTI_PLAYER, where it keeps whatever value it already holds.
	/// </summary>
	public static int TURN;
	private int _prevTurn;

	/// <summary>
	/// Blocks are boxes; dots are one more than blocks in each direction, so a 3x3 board has 4x4
	/// dots.
	/// </summary>
	private int _numOfRowsOfBlocks;
	private int _numOfColumnsOfBlocks;
	private int _numOfRowsOfDots;
	private int _numOfColumnsOfDots;

	/// <summary>
	/// Size of one box in NGUI units, whole numbers because Init truncates the division.
	/// </summary>
	private int _blockWidth;
	private int _blockHeight;

	/// <summary>
	/// Layout origin that Init computes and passes to every ScreenDots so the dot positions come
	/// out centred on the screen.
	/// </summary>
	private int _startPointXPosition;
	private int _startPointYPosition;

	/// <summary>
	/// Boxes closed so far by each side. Their sum equals the filled box count, and their ratio
	/// drives the star rating and the win test.
	/// </summary>
	private int _numOfboxesOfPlayer;
	private int _numOfboxesOfAI;

	/// <summary>
	/// Indexed [row][column], with rows of dots as the outer list. _dotsColumnArray is reassigned
	/// for each row in DrawDots, so after drawing it refers to the last row only.
	/// </summary>
	private List<List<ScreenDots>> _dotsRowArray;
	private List<ScreenDots> _dotsColumnArray;
	/// <summary>
	/// Position i holds the line whose id is i + 1, because DrawGrid numbers lines from 1 in the
	/// same order it adds them; GetLine depends on this.
	/// </summary>
	private List<LineBetweenDots> _lineObjectsArray;

	/// <summary>
	/// Ids of lines nobody has taken yet. It starts with every id from DrawGrid, shrinks one id per
	/// taken line, and Update stops asking the AI for moves once it is empty.
	/// </summary>
	[HideInInspector]
	public List<int> _availablelinesArray;
	/// <summary>
	/// Indexed directly by line id, so entry 0 is an empty placeholder. Each entry lists the other
	/// three sides of every box the line borders: three ids for one box, six for two.
	/// </summary>
	public List<List<int>> _lineConnnectionsArray;

	/// <summary>
	/// Set by CheckForBoxFormation during a single UpdateFixedLinesArray call; false afterwards
	/// means the turn passes.
	/// </summary>
	private bool _boxFormed;
	/// <summary>
	/// Boxes created this match. When its count reaches rows times columns of blocks, the match
	/// ends.
	/// </summary>
	private List<Box> _filledBoxArray;

	/// <summary>
	/// Gathered into `stars` in Start in this order; ShowStars shows the first N of them and hides
	/// the rest.
	/// </summary>
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;
	public UISprite star4;
	public UISprite star5;
	public List<UISprite> stars;

	/// <summary>
	/// Asked for an interstitial each time the main menu or the pause menu is shown.
	/// </summary>
	public MenuHandler menuHandler;

  void Awake(){
  }
	
	// Initialization
	void Start () {

		// Both prefs fall back to defaults ("me" and 0) the first time the game runs.
		USER_NAME = PlayerPrefs.GetString("USER_NAME", "me");

		SCORE_TOTAL = (uint)PlayerPrefs.GetInt("SCORE_TOTAL", 0);
		
		// Both backgrounds are stretched to the NGUI screen size, so SCREEN_WIDTH_NGUI and
		// SCREEN_HEIGHT_NGUI must already be set when Start runs.
		BG = GameObject.Find("BG");
		BG.GetComponent<UISprite>().width = (int)SCREEN_WIDTH_NGUI;
		BG.GetComponent<UISprite>().height = (int)SCREEN_HEIGHT_NGUI;
		
		ingameBG=GameObject.Find("IngameBG");
		ingameBG.GetComponent<UITexture>().width = (int)SCREEN_WIDTH_NGUI;
		ingameBG.GetComponent<UITexture>().height = (int)SCREEN_HEIGHT_NGUI;

		// GameObject.Find returns only active objects, so every lookup here has to happen while
		// the panels are still active, before ShowMainMenu below turns most of them off.
		mainMenu=GameObject.Find ("Panel-MainMenu");
		pauseMenu=GameObject.Find ("Panel-PauseMenu");
		boardSelection=GameObject.Find("Panel-BoardSelection");
		dotsParent = GameObject.Find("DotsParent");
		linesParent = GameObject.Find("LinesParent");
		boxesParent = GameObject.Find("BoxesParent");
		gameOver = GameObject.Find("Panel-GameOver");
		ingameElements = GameObject.Find("Panel-IngameElements");
		hud = GameObject.Find ("HUD");
		titleLabelSinglePlayer = GameObject.Find ("TitleLabelSinglePlayer");
		titleLabelMultiPlayer = GameObject.Find ("TitleLabelMultiPlayer");
		titleLabelPass_Play = GameObject.Find ("TitleLabelPass_Play");
		playerLabel = GameObject.Find ("PlayerLabel");
		opponentNameLabel = GameObject.Find ("OpponentNameLabel");
		playerScore=GameObject.Find("PlayerScore").GetComponent<UILabel>();
		opponentScore=GameObject.Find("OpponentScore").GetComponent<UILabel>();
		playerAvatar=GameObject.Find("PlayerAvatar");
		// Both avatar positions are stored once; the turn marker begins on the opponent's side
		// until Init moves it to the player's.
		playerAvatarPos=GameObject.Find("PlayerAvatar").transform.localPosition;
		opponentAvatarPos=GameObject.Find("OpponentAvatar").transform.localPosition;
		turnSprite=GameObject.Find("TurnSprite");
		turnSprite.transform.localPosition = opponentAvatarPos;
	
		// Runs after all the lookups because it deactivates the in-game, pause, board-selection
		// and game-over panels.
		ShowMainMenu();

		// Built here rather than in the Inspector list so ShowStars can index the five sprites 0
		// to 4.
		stars = new List<UISprite>();
		stars.Add(star1);
		stars.Add(star2);
		stars.Add(star3);
		stars.Add(star4);
		stars.Add(star5);
	}
	
	/// <summary>
	/// Called from a UIPopupList change: the "English" option stores "english", and any other
	/// option stores "arabic". Init later reads this pref to decide whether to pass the user name
	/// through ArabicFixer.
	/// </summary>
	public void ChangeLanguage(){
		if(UIPopupList.current.value == "English"){
			PlayerPrefs.SetString("Language", "english");
		} else {
			PlayerPrefs.SetString("Language", "arabic");
		}
		PlayerPrefs.Save();

		// Only these four named objects are refreshed right away; each must be active, or
		// GameObject.Find will not return it.
		GameObject.Find("MoreGames").GetComponent<Translate>().UpdateText();
		GameObject.Find("Multiplayer").GetComponent<Translate>().UpdateText();
		GameObject.Find("WithFriends").GetComponent<Translate>().UpdateText();
		GameObject.Find("SinglePlayer").GetComponent<Translate>().UpdateText();
	}	

	/// <summary>
	/// USER_PROFILE_PIC must be assigned first; this only copies the static texture onto the player
	/// avatar.
	/// </summary>
	public void SetUserProfilePic(){
		playerAvatar.GetComponent<UITexture>().mainTexture = USER_PROFILE_PIC;
	}

	/// <summary>
	/// Destroys every dot, line and box object from the last match and drops the lists. Init calls
	/// it before recomputing the grid size, so the dot loop still uses the previous match's row and
	/// column counts, which match the lists being freed.
	/// </summary>
	public void TrashCurrentGame () {
		/*Destroying Dots*/
		if (_dotsRowArray != null) {
			for (int i = 0; i < _numOfRowsOfDots; i++) {
				for (int j = 0; j < _numOfColumnsOfDots; j++) {
					Object.Destroy(_dotsRowArray[i][j]._dot);
					_dotsRowArray[i][j]._dot = null;
					_dotsRowArray[i][j] = null;
				}
			}
			_dotsRowArray.Clear();
			_dotsRowArray = null;
			// This list is the last row of dots, already emptied through _dotsRowArray; clearing
			// it only drops that reference.
			_dotsColumnArray.Clear();
			_dotsColumnArray = null;
		}
		
		/*Destroying Lines*/
		if (_lineObjectsArray != null) {
			for (int i = 0; i < _lineObjectsArray.Count; i++) {
				LineBetweenDots line = _lineObjectsArray[i];
				// Both the clickable button object and the visible sprite object of each line are
				// destroyed, then the references are cleared.
				Object.Destroy(line._lineButton);
				Object.Destroy(line._lineSprite);
				line._lineButton = null;
				line._lineSprite = null;
			}
			_lineObjectsArray.Clear();
			_lineObjectsArray = null;
		}
		
		/*Destroying filled boxes*/
		if (_filledBoxArray != null) {
			for (int i = 0; i < _filledBoxArray.Count; i++) {
				Box box = _filledBoxArray[i];
				Object.Destroy(box._box);
				box._box = null;
			}
			_filledBoxArray.Clear();
			_filledBoxArray = null;
		}
	}
	
	/// <summary>
	/// Returns to the main menu from anywhere, hiding every other panel; the board objects stay
	/// until the next Init trashes them.
	/// </summary>
	public void ShowMainMenu () {
		menuHandler.ShowInterstitial();
		ingameElements.SetActive(false);
		pauseMenu.SetActive(false);
		mainMenu.SetActive(true);
		boardSelection.SetActive(false);
		gameOver.SetActive(false);
	} // End ShowMainMenu
	
	
	public void HideMainMenu () {
		mainMenu.SetActive(false);
	} // End HideMainMenu
	
	public void ShowBoardSelection () {
		boardSelection.SetActive(true);
	} // End ShowBoardSelection
	
	public void HideBoardSelection () {
		boardSelection.SetActive(false);
	} // End HideBoardSelection
	
	
	/// <summary>
	/// Hiding ingameElements also stops Update, so a computer move or blink in progress freezes
	/// until ResumeGame shows the panel again.
	/// </summary>
	public void OnPauseButtonClick () {
		menuHandler.ShowInterstitial();
		ingameElements.SetActive(false);
		Debug.Log("OnPauseButtonClick");
		pauseMenu.SetActive(true);
	} // End OnPauseButtonClick
	
	/// <summary>
	/// Builds a fresh match with the same static settings; Init clears the old board itself.
	/// </summary>
	public void RestartGame () {
		ingameElements.SetActive(false);
		Init();
	} // End RestartGame
	
	/// <summary>
	/// Reverses OnPauseButtonClick; Update picks up from the same animation frame it stopped on.
	/// </summary>
	public void ResumeGame () {
		ingameElements.SetActive(true);
		pauseMenu.SetActive(false);
	} // End ResumeGame
	

	/* ----------------------------------------------------- 
	 * Initialize variables and call functions to start game. 
	 * ----------------------------------------------------- 
	 */
	
	// Initialize variables
	public void Init () {

		// Sets up a match in a fixed order: titles and labels, counter resets, panels, removal of
		// the old board, grid dimensions and layout, fresh lists, the connection table for the
		// grid size, a new AI, then drawing. The drawing runs as a coroutine, so part of the board
		// appears on later frames.
		ingameBG.SetActive(true);
		
		// VS_GHOST leaves the opponent name label as it was; the other two types write friendName
		// into it.
		if(GAME_TYPE==GAME_TYPES.VS_GHOST){
			titleLabelSinglePlayer.GetComponent<UILabel>().enabled=true;
			titleLabelMultiPlayer.GetComponent<UILabel>().enabled=false;
			titleLabelPass_Play.GetComponent<UILabel>().enabled=false;
		} else if(GAME_TYPE==GAME_TYPES.VS_FRIEND){
			opponentNameLabel.GetComponent<UILabel>().text = friendName;
			titleLabelSinglePlayer.GetComponent<UILabel>().enabled=false;
			titleLabelMultiPlayer.GetComponent<UILabel>().enabled=false;
			titleLabelPass_Play.GetComponent<UILabel>().enabled=true;
		} else if(GAME_TYPE==GAME_TYPES.MULTI_PLAYER){
			titleLabelSinglePlayer.GetComponent<UILabel>().enabled=false;
			titleLabelMultiPlayer.GetComponent<UILabel>().enabled=true;
			titleLabelPass_Play.GetComponent<UILabel>().enabled=false;
			opponentNameLabel.GetComponent<UILabel>().text = friendName;
		}		

		// Any stored language other than "english" sends the name through ArabicFixer.Fix before
		// it is shown.
		if(PlayerPrefs.GetString("Language", "english")=="english"){
			playerLabel.GetComponent<UILabel>().text = USER_NAME;
		} else {
			playerLabel.GetComponent<UILabel>().text = ArabicFixer.Fix(USER_NAME);
		}

		SCORE_SESSION = 0;
		numOfStars = 0;
		_numOfboxesOfPlayer = 0;
		_numOfboxesOfAI = 0;
		// Clearing these stops a blink left over from the previous match from committing a move on
		// the new board.
		lineAnimationGoingOn = false;
		lineAnimCnt = 0;

		ingameElements.SetActive(true);
		HideMainMenu();
		boardSelection.SetActive(false);
		pauseMenu.SetActive(false);
		gameOver.SetActive(false);
		
		// Must come before the dimension fields below are overwritten, since the dot loop in
		// TrashCurrentGame reads them.
		TrashCurrentGame();

		dotsParent.SetActive(true);
		linesParent.SetActive(true);
		boxesParent.SetActive(true);
		
		playerScore.text = "0";
		opponentScore.text = "0";
		
		// Non-multiplayer matches always open on the player's turn with a green marker at the
		// player's avatar; MULTI_PLAYER leaves TURN and the marker alone.
		if(GAME_TYPE != GAME_TYPES.MULTI_PLAYER){
			TURN=PLAYER_TURN;
			_prevTurn = PLAYER_TURN;
			turnSprite.GetComponent<UISprite>().color = Color.green;
			turnSprite.transform.localPosition = playerAvatarPos;
		}
		
		
		// Multiplayer matches always use the 5x5 board, whatever was chosen before.
		if (GAME_TYPE==GAME_TYPES.MULTI_PLAYER) {
			CURR_GRID_SIZE = GRID_5x5;
		}
		
		// Any value outside GRID_3x3 to GRID_7x7 matches no branch and leaves the block counts
		// unchanged.
		if (CURR_GRID_SIZE == GRID_3x3) {
			
			_numOfRowsOfBlocks = 3;
			_numOfColumnsOfBlocks = 3;
			
		} else if (CURR_GRID_SIZE == GRID_4x4) {
			
			_numOfRowsOfBlocks = 4;
			_numOfColumnsOfBlocks = 4;
			
		} else if (CURR_GRID_SIZE == GRID_5x5) {
			
			_numOfRowsOfBlocks = 5;
			_numOfColumnsOfBlocks = 5;
			
		} else if (CURR_GRID_SIZE == GRID_6x6) {
			
			_numOfRowsOfBlocks = 6;
			_numOfColumnsOfBlocks = 6;
			
		} else if (CURR_GRID_SIZE == GRID_7x7) {
			
			_numOfRowsOfBlocks = 7;
			_numOfColumnsOfBlocks = 7;
			
		}
		
		// One more dot than blocks per side: 5 blocks give 6 dots.
		_numOfRowsOfDots = _numOfRowsOfBlocks + 1;
		_numOfColumnsOfDots = _numOfColumnsOfBlocks + 1;
		
		// 40 units of width and 240 of height are kept free, then the rest is split evenly. For a
		// 720 by 1280 screen on 3x3, screenWidth is 680 and screenHeight 1040, giving _blockWidth
		// 226 and _blockHeight 346 after truncation.
		float screenWidth = SCREEN_WIDTH_NGUI - 40;
		float screenHeight = SCREEN_HEIGHT_NGUI - 240;
		_blockWidth=(int)(screenWidth / _numOfColumnsOfBlocks);
		_blockHeight=(int)(screenHeight / _numOfRowsOfBlocks);
		
		// The origin is half the grid to the left and below centre, moved 20 further down. With
		// the numbers above, X is -(1.5 * 226) = -339 and Y is -(1.5 * 346) - 20 = -539.
		_startPointXPosition = (int)-((_numOfColumnsOfBlocks / 2f) * _blockWidth);
		_startPointYPosition = (int)-((_numOfRowsOfBlocks / 2f) * _blockHeight)-20;
		
		// New empty lists for the new board; DrawDots and DrawGrid fill them, so they must exist
		// before the drawing coroutine starts.
		_dotsRowArray = new List<List<ScreenDots>> ();
		_lineObjectsArray = new List<LineBetweenDots>();
		
		_availablelinesArray = new List<int>();
		
		_boxFormed = false;
		_filledBoxArray = new List<Box>();
		_lineConnnectionsArray = new List<List<int>>();
		
		/*LINE CONNECTIONS */
		if (CURR_GRID_SIZE == GRID_6x6) {
			
			// Ids follow DrawGrid: horizontal lines first, row by row, then vertical lines. For N
			// blocks per side there are (N+1)*N of each, so this 6x6 table covers ids 1 to 42
			// horizontal and 43 to 84 vertical. Top and bottom edges and the outer verticals get
			// three entries, all inner lines get six.
			_lineConnnectionsArray.Add(new List<int>(0));
			_lineConnnectionsArray.Add(new List<int>( new int[] {43, 44, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {44, 45, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {45, 46, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {46, 47, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {47, 48, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {48, 49, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 43, 44, 50, 51, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 44, 45, 51, 52, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 45, 46, 52, 53, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 46, 47, 53, 54, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 47, 48, 54, 55, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 48, 49, 55, 56, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 50, 51, 57, 58, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 51, 52, 58, 59, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 52, 53, 59, 60, 21 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 53, 54, 60, 61, 22 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 54, 55, 61, 62, 23 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 55, 56, 62, 63, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 57, 58, 64, 65, 25 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 58, 59, 65, 66, 26 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 59, 60, 66, 67, 27 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 60, 61, 67, 68, 28 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {17, 61, 62, 68, 69, 29 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {18, 62, 63, 69, 70, 30 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {19, 64, 65, 71, 72, 31 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {20, 65, 66, 72, 73, 32 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 66, 67, 73, 74, 33 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 67, 68, 74, 75, 34 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {23, 68, 69, 75, 76, 35 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {24, 69, 70, 76, 77, 36 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {25, 71, 72, 78, 79, 37 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {26, 72, 73, 79, 80, 38 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {27, 73, 74, 80, 81, 39 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {28, 74, 75, 81, 82, 40 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {29, 75, 76, 82, 83, 41 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {30, 76, 77, 83, 84, 42 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {31, 78, 79 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {32, 79, 80 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {33, 80, 81 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {34, 81, 82 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {35, 82, 83 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {36, 83, 84 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 44, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 43, 7, 2, 45, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 44, 8, 3, 46, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 45, 9, 4, 47, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 46, 10, 5, 48, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 47, 11, 6, 49, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 48, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 51, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 50, 13, 8, 52, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 51, 14, 9, 53, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 52, 15, 10, 54, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 53, 16, 11, 55, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 54, 17, 12, 56, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 55, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 58, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 57, 19, 14, 59, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 58, 20, 15, 60, 21 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 59, 21, 16, 61, 22 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 60, 22, 17, 62, 23 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {17, 61, 23, 18, 63, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {18, 62, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {19, 65, 25 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {19, 64, 25, 20, 66, 26 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {20, 65, 26, 21, 67, 27 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 66, 27, 22, 68, 28 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 67, 28, 23, 69, 29 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {23, 68, 29, 24, 70, 30 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {24, 69, 30 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {25, 72, 31 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {25, 71, 31, 26, 73, 32 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {26, 72, 32, 27, 74, 33 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {27, 73, 33, 28, 75, 34 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {28, 74, 34, 29, 76, 35 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {29, 75, 35, 30, 77, 36 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {30, 76, 36 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {31, 79, 37 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {31, 78, 37, 32, 80, 38 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {32, 79, 38, 33, 81, 39 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {33, 80, 39, 34, 82, 40 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {34, 81, 40, 35, 83, 41 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {35, 82, 41, 36, 84, 42 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {36, 83, 42 }));
		}
		
		if (CURR_GRID_SIZE == GRID_5x5)
		{
			
			// 5x5 layout: ids 1 to 30 horizontal and 31 to 60 vertical, with entry 0 empty so each
			// list sits at its own line id.
			_lineConnnectionsArray.Add(new List<int>(0));
			_lineConnnectionsArray.Add(new List<int>( new int[] {31, 32, 6 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {32, 33, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {33, 34, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {34, 35, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {35, 36, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 31, 32, 37, 38, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 32, 33, 38, 39, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 33, 34, 39, 40, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 34, 35, 40, 41, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 35, 36, 41, 42, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 37, 38, 43, 44, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 38, 39, 44, 45, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 39, 40, 45, 46, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 40, 41, 46, 47, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 41, 42, 47, 48, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 43, 44, 49, 50, 21 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 44, 45, 50, 51, 22 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 45, 46, 51, 52, 23 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 46, 47, 52, 53, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 47, 48, 53, 54, 25 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 49, 50, 55, 56, 26 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {17, 50, 51, 56, 57, 27 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {18, 51, 52, 57, 58, 28 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {19, 52, 53, 58, 59, 29 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {20, 53, 54, 59, 60, 30 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 55, 56 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 56, 57 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {23, 57, 58 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {24, 58, 59 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {25, 59, 60 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 32, 6 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 31, 6, 2, 33, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 32, 7, 3, 34, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 33, 8, 4, 35, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 34, 9, 5, 36, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 35, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 38, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 37, 11, 7, 39, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 38, 12, 8, 40, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 39, 13, 9, 41, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 40, 14, 10, 42, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 41, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 44, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 43, 16, 12, 45, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 44, 17, 13, 46, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 45, 18, 14, 47, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 46, 19, 15, 48, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 47, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 50, 21 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 49, 21, 17, 51, 22 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {17, 50, 22, 18, 52, 23 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {18, 51, 23, 19, 53, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {19, 52, 24, 20, 54, 25 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {20, 53, 25 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 56, 26 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 55, 26, 22, 57, 27 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 56, 27, 23, 58, 28 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {23, 57, 28, 24, 59, 29 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {24, 58, 29, 25, 60, 30 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {25, 59, 30 }));
		}
		
		if (CURR_GRID_SIZE == GRID_3x3) {
			
			_lineConnnectionsArray.Add(new List<int>(0));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 14, 4 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 15, 5 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 16, 6 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 13, 14, 17, 18, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 14, 15, 18, 19, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 15, 16, 19, 20, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 17, 18, 21, 22, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 18, 19, 22, 23, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 19, 20, 23, 24, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 21, 22 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 22, 23 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 23, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 14, 4 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 13, 4, 2, 15, 5 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 14, 5, 3, 16, 6 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 15, 6 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 18, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 17, 7, 5, 19, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 18, 8, 6, 20, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 19, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 22, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 21, 10, 8, 23, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 22, 11, 9, 24, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 23, 12 }));
		}
		
		if (CURR_GRID_SIZE == GRID_4x4)
		{
			// 4x4 layout: ids 1 to 20 horizontal and 21 to 40 vertical, with entry 0 as
			// placeholder.
			_lineConnnectionsArray.Add(new List<int>(0));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 22, 5 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 23, 6 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {23, 24, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {24, 25, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 21, 22, 26, 27, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 22, 23, 27, 28, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 23, 24, 28, 29, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 24, 25, 29, 30, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 26, 27, 31, 32, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 27, 28, 32, 33, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 28, 29, 33, 34, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 29, 30, 34, 35, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 31, 32, 36, 37, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 32, 33, 37, 38, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 33, 34, 38, 39, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 34, 35, 39, 40, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 36, 37 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 37, 38 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 38, 39 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 39, 40 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 22, 5 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 21, 5, 2, 23, 6 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 22, 6, 3, 24, 7 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 23, 7, 4, 25, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 24, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 27, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 26, 9, 6, 28, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 27, 10, 7, 29, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 28, 11, 8, 30, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 29, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 32, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 31, 13, 10, 33, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 32, 14, 11, 34, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 33, 15, 12, 35, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 34, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 37, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 36, 17, 14, 38, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 37, 18, 15, 39, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 38, 19, 16, 40, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 39, 20 }));
		}
		
		if (CURR_GRID_SIZE == GRID_7x7)
		{
			// 7x7 layout: ids 1 to 56 horizontal and 57 to 112 vertical, with entry 0 as
			// placeholder.
			_lineConnnectionsArray.Add(new List<int>(0));
			_lineConnnectionsArray.Add(new List<int>( new int[] {57, 58, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {58, 59, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {59, 60, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {60, 61, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {61, 62, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {62, 63, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {63, 64, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 57, 58, 65, 66, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 58, 59, 66, 67, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 59, 60, 67, 68, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 60, 61, 68, 69, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 61, 62, 69, 70, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 62, 63, 70, 71, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 63, 64, 71, 72, 21 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 65, 66, 73, 74, 22 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 66, 67, 74, 75, 23 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 67, 68, 75, 76, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 68, 69, 76, 77, 25 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 69, 70, 77, 78, 26 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 70, 71, 78, 79, 27 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 71, 72, 79, 80, 28 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 73, 74, 81, 82, 29 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 74, 75, 82, 83, 30 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {17, 75, 76, 83, 84, 31 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {18, 76, 77, 84, 85, 32 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {19, 77, 78, 85, 86, 33 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {20, 78, 79, 86, 87, 34 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 79, 80, 87, 88, 35 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 81, 82, 89, 90, 36 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {23, 82, 83, 90, 91, 37 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {24, 83, 84, 91, 92, 38 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {25, 84, 85, 92, 93, 39 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {26, 85, 86, 93, 94, 40 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {27, 86, 87, 94, 95, 41 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {28, 87, 88, 95, 96, 42 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {29, 89, 90, 97, 98, 43 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {30, 90, 91, 98, 99, 44 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {31, 91, 92, 99, 100, 45 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {32, 92, 93, 100, 101, 46 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {33, 93, 94, 101, 102, 47 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {34, 94, 95, 102, 103, 48 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {35, 95, 96, 103, 104, 49 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {36, 97, 98, 105, 106, 50 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {37, 98, 99, 106, 107, 51 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {38, 99, 100, 107, 108, 52 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {39, 100, 101, 108, 109, 53 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {40, 101, 102, 109, 110, 54 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {41, 102, 103, 110, 111, 55 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {42, 103, 104, 111, 112, 56 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {43, 105, 106 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {44, 106, 107 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {45, 107, 108 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {46, 108, 109 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {47, 109, 110 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {48, 110, 111 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {49, 111, 112 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 58, 8 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {1, 57, 8, 2, 59, 9 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {2, 58, 9, 3, 60, 10 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {3, 59, 10, 4, 61, 11 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {4, 60, 11, 5, 62, 12 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {5, 61, 12, 6, 63, 13 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {6, 62, 13, 7, 64, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {7, 63, 14 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 66, 15 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {8, 65, 15, 9, 67, 16 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {9, 66, 16, 10, 68, 17 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {10, 67, 17, 11, 69, 18 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {11, 68, 18, 12, 70, 19 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {12, 69, 19, 13, 71, 20 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {13, 70, 20, 14, 72, 21 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {14, 71, 21 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 74, 22 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {15, 73, 22, 16, 75, 23 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {16, 74, 23, 17, 76, 24 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {17, 75, 24, 18, 77, 25 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {18, 76, 25, 19, 78, 26 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {19, 77, 26, 20, 79, 27 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {20, 78, 27, 21, 80, 28 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {21, 79, 28 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 82, 29 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {22, 81, 29, 23, 83, 30 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {23, 82, 30, 24, 84, 31 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {24, 83, 31, 25, 85, 32 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {25, 84, 32, 26, 86, 33 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {26, 85, 33, 27, 87, 34 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {27, 86, 34, 28, 88, 35 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {28, 87, 35 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {29, 90, 36 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {29, 89, 36, 30, 91, 37 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {30, 90, 37, 31, 92, 38 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {31, 91, 38, 32, 93, 39 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {32, 92, 39, 33, 94, 40 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {33, 93, 40, 34, 95, 41 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {34, 94, 41, 35, 96, 42 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {35, 95, 42 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {36, 98, 43 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {36, 97, 43, 37, 99, 44 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {37, 98, 44, 38, 100, 45 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {38, 99, 45, 39, 101, 46 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {39, 100, 46, 40, 102, 47 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {40, 101, 47, 41, 103, 48 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {41, 102, 48, 42, 104, 49 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {42, 103, 49 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {43, 106, 50 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {43, 105, 50, 44, 107, 51 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {44, 106, 51, 45, 108, 52 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {45, 107, 52, 46, 109, 53 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {46, 108, 53, 47, 110, 54 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {47, 109, 54, 48, 111, 55 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {48, 110, 55, 49, 112, 56 }));
			_lineConnnectionsArray.Add(new List<int>( new int[] {49, 111, 56 }));
		}
		
		// Created before drawing, so it exists when Update first asks it for a move. Update only
		// asks once lines are in _availablelinesArray, which happens a frame later.
		_aI=new AI(this);

		// StartCoroutine runs the body up to its first yield right away, so the dots exist when
		// this returns; the lines are created on the next frame.
		StartCoroutine(DrawDotsAndGrid());
		
		// Runs after the AI is replaced above, so the difficulty always applies to the new AI
		// object.
		SetDifficulty(CURR_LEVEL);
	} // End Init

	/// <summary>
	/// Builds the board over two frames. It creates the dots, and one frame later shows them,
	/// positions them and parents them under dotsParent. Then it creates the lines, and one frame
	/// later parents, positions and sizes them. Each line sits at the midpoint of its two dots.
	/// </summary>
	IEnumerator DrawDotsAndGrid()
	{
		Debug.Log("DrawDotsAndGrid:"+_numOfRowsOfDots +":"+ _numOfColumnsOfDots);
		DrawDots();
		yield return null;

		for (int x = 0; x < _numOfRowsOfDots; x++) {
			for (int y = 0; y < _numOfColumnsOfDots; y++) {
				ScreenDots dot = _dotsRowArray[x][y];
				// z is set to 10 for dots, while lines and boxes use 0.
				dot._dot.GetComponent<UISprite>().alpha = 1f;
				dot._dot.transform.localPosition=new Vector3(dot.xPos,dot.yPos,10f);
				dot._dot.transform.parent = dotsParent.transform;
			}
		}

		DrawGrid();
		yield return null;

		for (int size = 0; size < _lineObjectsArray.Count; size++) {
			// Both the button and the sprite of every line are parented under linesParent before
			// their local positions are set, so those positions are relative to it.
			_lineObjectsArray[size]._lineButton.transform.parent = linesParent.transform;
			_lineObjectsArray[size]._lineSprite.transform.parent = linesParent.transform;
		}
		
		// Setting positions
		for (int size = 0; size < _lineObjectsArray.Count; size++) {
			
			// Midpoint of the two end dots: for dots at x -339 and -113 the line centre is at x
			// -226.
			float xPos = (_lineObjectsArray[size]._dot1.xPos + _lineObjectsArray[size]._dot2.xPos) / 2f;
			float yPos = (_lineObjectsArray[size]._dot1.yPos + _lineObjectsArray[size]._dot2.yPos) / 2f;
			_lineObjectsArray[size]._lineSprite.transform.localPosition = new Vector3(xPos, yPos, 0f);
			_lineObjectsArray[size]._lineButton.transform.localPosition = new Vector3(xPos, yPos, 0f);
			
			/*Setting width and height */
			/*Setting width to blockWidth when either horizontal. Setting height to 1/2 of blockHeight */						
			
			_lineObjectsArray[size]._lineSprite.GetComponent<UISprite>().width = _blockWidth;
			// The button is a full block long and half a block thick, giving a wider touch target
			// than the sprite, whose height is never changed here.
			_lineObjectsArray[size]._lineButton.GetComponent<UISprite>().width =_blockWidth;
			_lineObjectsArray[size]._lineButton.GetComponent<UISprite>().height = (int)(_blockHeight / 2f);			
			
			/* If lineType is VERTICAL, setting height to blockHeight.  Setting width to 1/2 of blockWidth */
			
			if (_lineObjectsArray[size]._lineType  == VERTICAL) {
				_lineObjectsArray[size]._lineButton.GetComponent<UISprite>().height =(int)(_blockWidth / 2f); 
				_lineObjectsArray[size]._lineSprite.GetComponent<UISprite>().width  = _blockHeight;
				_lineObjectsArray[size]._lineButton.GetComponent<UISprite>().width  = _blockHeight;
				
				_lineObjectsArray[size]._lineSprite.transform.Rotate(new Vector3(0f, 0f, 90f));
				_lineObjectsArray[size]._lineButton.transform.Rotate(new Vector3(0f, 0f, 90f));
			}		
		}		
	}

	
	/* Draw all dots at proper positions */
	void DrawDots() {
		
		// Each ScreenDots gets its row, column, block size and origin and works out its own
		// position from them; Dot positions are read back as xPos and yPos.
		for (int i = 0; i < _numOfRowsOfDots; i++) {
			
			_dotsColumnArray = new List<ScreenDots>();
			
			for (int j = 0; j < _numOfColumnsOfDots; j++) {
				
				ScreenDots dot = new ScreenDots(i, j, _blockWidth, _blockHeight, _startPointXPosition, _startPointYPosition);
				dot.name = "Dot";
				_dotsColumnArray.Add(dot);
			}
			
			_dotsRowArray.Add(_dotsColumnArray);
		}
	}
	
	
	/* Draw all lines connecting the dots */
	public void DrawGrid ()
	{
		// Ids start at 1 and run through all horizontal lines row by row, then all vertical lines.
		// The connection tables and GetLine's id - 1 index both depend on this exact order.
		int id = 1;
		// Drawing Horizontal Lines
		for (int i = 0; i < _numOfRowsOfDots; i++) {
			
			for (int j = 0; j < (_numOfColumnsOfDots - 1); j++) {
				
				// A horizontal line joins dot [i][j] to [i][j+1], so its _dot1 is the left end.
				LineBetweenDots line = new LineBetweenDots(this, id,_dotsRowArray[i][j], _dotsRowArray[i][j + 1], HORIZONTAL);
				id +=1;
				_lineObjectsArray.Add(line);
				_availablelinesArray.Add(line.GetLineId());
			}
		}
		
		/* Drawing Vertical Lines */
		for (int i = 0; i < (_numOfRowsOfDots - 1); i++) {
			
			for (int j = 0; j < _numOfColumnsOfDots; j++) {
				
				// A vertical line joins dot [i][j] to [i+1][j], so its _dot1 is the end with the
				// lower row index.
				LineBetweenDots line = new LineBetweenDots(this, id, _dotsRowArray[i][j], _dotsRowArray[i + 1][j], VERTICAL);
				id += 1;
				_lineObjectsArray.Add(line);
				_availablelinesArray.Add(line.GetLineId());
			}
		}
	} // End DrawGrid
	
	
	private IEnumerator ReposLine (LineBetweenDots line) {
		
		yield return null;
	}
	
	public void RepositionLine(LineBetweenDots line)
	{
		// Runs ReposLine, which only waits one frame and ends.
		StartCoroutine(ReposLine(line));
	}

	void OnGUI () {
	
	}


	/// <summary>
	/// Handles a taken line: removes it from the free list, clears the box flag, checks for closed
	/// boxes, then passes the turn only if none closed, so a side that closes a box moves again.
	/// </summary>
	public void UpdateFixedLinesArray(int _lineId, int Doer){		
		UpdateAvailableLinesArray(_lineId);
		_boxFormed = false;
		/* check if the selected line forms any box. */

		CheckForBoxFormation(_lineId,Doer);
		
		/* if not change the turn */
		
		if (!_boxFormed) {
			ChangeTurn();
		}
		
	}
	
	/// <summary>
	/// Returns the smaller of lineId and every entry in lineArr. FindMin(14, {1, 13, 4}) gives 1,
	/// and an empty list gives lineId back.
	/// </summary>
	private int FindMin (int lineId,List<int> lineArr) {
		
		int min = lineId;
		for (int i = 0; i < lineArr.Count; i++) {
			
			if (min > lineArr[i]) {
				min = lineArr[i];
			}
		}
		return min;
	}
	
	/* Function to obtain the line with a given id */
	public LineBetweenDots GetLine (int id) {
		// Ids start at 1, so the line with id 1 is at index 0. An id of 0 or above the line count
		// is out of range.
		return _lineObjectsArray[id - 1];
	}
	
	public void DestroyLine (GameObject line) {
		Object.Destroy(line);
	}
	
	/// <summary>
	/// Credits one closed box. The box is placed from the given dot, which the connection tables
	/// make the box's corner dot at its own row and column. Only the player's boxes add to
	/// SCORE_SESSION. The last box triggers scoring and the game-over coroutine.
	/// </summary>
	private void UpdationsOnBoxFormed(ScreenDots dot,int Doer){
		Box box=null;
		if (Doer == DOER_PLAYER) {
			box = new Box(DOER_PLAYER);
			_numOfboxesOfPlayer += 1;
				// Recomputed from the count rather than added to: after the player's fourth box it
				// is 400.
				SCORE_SESSION = (uint)(_numOfboxesOfPlayer * 100);
			playerScore.text = _numOfboxesOfPlayer.ToString();
		} else if (Doer == DOER_AI) {
			box = new Box(DOER_AI);
			_numOfboxesOfAI += 1;
			opponentScore.text = _numOfboxesOfAI.ToString();
		}

		box.xPos = dot.xPos;
		box.yPos = dot.yPos;
		
		_filledBoxArray.Add(box);

		// Size and position are applied one frame later by SetBoxPosition.
		StartCoroutine(SetBoxPosition(box));
		
		// Filled boxes are compared with the total: on 3x3 the ninth box ends the match. Because a
		// line can close two boxes, this check runs once for each box.
		if (_filledBoxArray.Count == (_numOfColumnsOfBlocks * _numOfRowsOfBlocks)) {
			CalculateScore();
			StartCoroutine(GameOver ());
		}
	}

	public void FacebookLoginBasic ()
	{
			string[] permissions = new string[]{"email"};

	}


	public string GetShareString(){

		if(_numOfboxesOfPlayer>_numOfboxesOfAI && GAME_TYPE==GAME_TYPES.MULTI_PLAYER){
			return "I beat "+friendName+" in 'Dots & Boxes - Multiplayer' on iOS and Android : My highest score is - " + PlayerPrefs.GetInt("SCORE_TOTAL",0).ToString();
		}

		int rand = Random.Range(0,15);
		switch(rand){
		
		case 0:
			return "I beat "+friendName+" in 'Dots & Boxes - Multiplayer' on iOS and Android : My highest score is - " + PlayerPrefs.GetInt("SCORE_TOTAL",0).ToString();
		case 1:
			return "My faourite game - 'Dots & Boxes - Multiplayer' on iOS and Android";		
		case 2:
			return "Awesome multiplayer game for all - 'Dots & Boxes - Multiplayer' on iOS and Android";		
		case 3:
			return "My highest score in 'Dots & Boxes - Multiplayer' on iOS and Android is " + PlayerPrefs.GetInt("SCORE_TOTAL",0).ToString();		
		case 4:
			return "An awesome multiplayer game 'Dots & Boxes - Multiplayer' on iOS and Android";		
		case 5:
			return "'Dots & Boxes - Multiplayer' on iOS and Android- Recommended to all";		
		case 6:
			return "Good multiplayer game - 'Dots & Boxes - Multiplayer' on iOS and Android";		
		case 7:
			return "I beat "+friendName+" in 'Dots & Boxes - Multiplayer' on iOS and Android : My highest score is - "+ PlayerPrefs.GetInt("SCORE_TOTAL",0).ToString();	
		}
		return "I beat "+friendName+" in 'Dots & Boxes - Multiplayer' on iOS and Android : My highest score is - "+PlayerPrefs.GetInt("SCORE_TOTAL",0).ToString();		
	}

	public void ShowShareDialog(){
		string message = GetShareString();
	}
	
	public static void FacebookLoginPublish ()
	{
			string[] permissions = new string[]{"publish_actions","publish_stream"};
	}


	/// <summary>
	/// Random.Range with integers excludes the upper bound, so 0 to 7 each match a case; cases 0
	/// and 7 give the same text.
	/// </summary>
	private string GetPhotoPostString(){

		int rand = Random.Range(0,8);
		switch(rand){
		
		case 0:
			return "Loved this game - 'Dots & Boxes - Multiplayer' on iOS and Android";
		case 1:
			return "Fun multiplayer game - 'Dots & Boxes - Multiplayer' on iOS and Android";		
		case 2:
			return "My best scored game - 'Dots & Boxes - Multiplayer' on iOS and Android";		
		case 3:
			return "Join this game and play multiplayer with me on iOS and Android";		
		case 4:
			return "Lets playe multiplayer this game - 'Dots & Boxes - Multiplayer' on iOS and Android";		
		case 5:
			return "My best time killer multiplayer game";		
		case 6:
			return "My all time favourite multiplayer game...recommended to all";		
		case 7:
			return "Loved this game - 'Dots & Boxes - Multiplayer' on iOS and Android";		
		}
		return "Loved this game - 'Dots & Boxes - Multiplayer' on iOS and Android";		
	}

	


	public void PostPhoto()
	{
	}
	
	void completionHandler( string error, object result )
	{		
	}

	/// <summary>
	/// Runs once per match after the last box. It waits two seconds, saves a screenshot, then one
	/// frame later shows the game-over panel, the win or loss label and the stars. Outside
	/// multiplayer it waits two more seconds and may open the share dialog after a win.
	/// </summary>
	IEnumerator GameOver () {
		Debug.Log("_numOfboxesOfAI:"+_numOfboxesOfAI+":_numOfboxesOfPlayer:"+_numOfboxesOfPlayer);
		
		yield return new WaitForSeconds(2f);
		
		Application.CaptureScreenshot(screenshotFilename);

		yield return null;
		gameOver.SetActive(true);
		bool isWon= false;
		// Only strictly more boxes count as a win; a tie, such as 8 to 8 on 4x4, shows the loss
		// label.
		if(_numOfboxesOfPlayer > _numOfboxesOfAI){
			resultYouLost.enabled=false;
			resultYouWon.enabled=true;
			Debug.Log("Applying won");
			isWon = true;
		} else{
			resultYouLost.enabled=true;
			resultYouWon.enabled=false;
			Debug.Log("Applying Lost");
		}

		ShowStars();
		
		yield return new WaitForSeconds(1f);

		if(GAME_TYPE != GAME_TYPES.MULTI_PLAYER){
			yield return new WaitForSeconds(1f);
			
			// Integer Random.Range(1, 10) gives 1 to 9, and only 1 is below 2, so a won match
			// opens the share dialog about one time in nine.
			int rand = Random.Range(1,10);
			if(isWon && rand<2){
				ShowShareDialog();
			}
		} 
	}

	/// <summary>
	/// Shows a share of five stars matching the player's share of boxes, rounded up. It runs only
	/// after every box is filled, so the divisor is the board's box count and is never 0.
	/// </summary>
	private void ShowStars(){

		// On 3x3 with the player holding 5 of 9 boxes: 5 / 9 * 5 is about 2.78, which rounds up to
		// 3 stars. Zero boxes give 0 stars and all boxes give 5.
		float fnumOfStars = (float)_numOfboxesOfPlayer / (_numOfboxesOfPlayer + _numOfboxesOfAI) * 5f;

		int inumOfStars = (int)Mathf.Ceil(fnumOfStars);

		// All five are hidden first, so stars from an earlier match don't stay visible.
		for(int i=0;i<5;i++){
			stars[i].alpha = 0;
		}

		for(int i=0;i<inumOfStars;i++){
			stars[i].alpha = 1;
		}
	}

	/// <summary>
	/// Waits a frame after the box is created, then sizes it slightly larger than a block and moves
	/// it from its corner dot to the block centre, plus 2 units. With _blockWidth 226 the x offset
	/// is 113 + 2 = 115.
	/// </summary>
	IEnumerator SetBoxPosition(Box box) {
		yield return null;
		
		box._box.GetComponent<UISprite>().width = _blockWidth + 1;
		box._box.GetComponent<UISprite>().height = _blockHeight + 5;
		box._box.GetComponent<UISprite>().alpha = 1;
		box._box.transform.localPosition = new Vector3(box.xPos + _blockWidth / 2f + 2f, box.yPos + _blockHeight / 2f + 2f, 0f);
		box._box.transform.parent = boxesParent.transform;
	}
	
	/// <summary>
	/// Looks up the taken line's entry and tests each group of three listed lines. A group whose
	/// three lines are all fixed, together with the taken line, closes a box. The box is anchored
	/// at the first listed line's _dot1.
	/// </summary>
	private void CheckForBoxFormation (int _lineId, int Doer) {
		
		if (_lineConnnectionsArray[_lineId].Count == 3) {
			
			LineBetweenDots line1 = GetLine(_lineConnnectionsArray[_lineId][0]);
			LineBetweenDots line2 = GetLine(_lineConnnectionsArray[_lineId][1]);
			LineBetweenDots line3 = GetLine(_lineConnnectionsArray[_lineId][2]);
			
			// The three-entry case covers edge lines, which border one box only.
			if (line1._isFixed && line2._isFixed && line3._isFixed) {
				
				UpdationsOnBoxFormed(line1._dot1,Doer);
				_boxFormed = true;
			}
		}
		
		else if (_lineConnnectionsArray[_lineId].Count == 6) {
			
			// Inner lines border two boxes: the first triple is the box above or to the left, the
			// second the box below or to the right.
			LineBetweenDots line1 = GetLine(_lineConnnectionsArray[_lineId][0]);
			LineBetweenDots line2 = GetLine(_lineConnnectionsArray[_lineId][1]);
			LineBetweenDots line3 = GetLine(_lineConnnectionsArray[_lineId][2]);
			
			if(line1._isFixed && line2._isFixed && line3._isFixed){
				UpdationsOnBoxFormed(line1._dot1,Doer);
				_boxFormed = true;
			}
			
			// The second box is checked even when the first closed, so one line can close two
			// boxes, credit both and still give only one extra turn.
			LineBetweenDots line4 = GetLine(_lineConnnectionsArray[_lineId][3]);
			LineBetweenDots line5 = GetLine(_lineConnnectionsArray[_lineId][4]);
			LineBetweenDots line6 = GetLine(_lineConnnectionsArray[_lineId][5]);
			
			if(line4._isFixed && line5._isFixed && line6._isFixed){
				UpdationsOnBoxFormed(line4._dot1,Doer);
				_boxFormed = true;
			}
		}
	}
	
	/// <summary>
	/// Removes the first occurrence of the id if present; an id already removed or never listed is
	/// ignored.
	/// </summary>
	public void UpdateAvailableLinesArray(int lineId)
	{
		int index = _availablelinesArray.IndexOf(lineId);
		if (index >= 0) {
			_availablelinesArray.RemoveAt(index);
		}
	}
	
	public int GetTurn()
	{
		return TURN;
	}
	
	/// <summary>
	/// Toggles between the two turn values and moves the marker to that side's avatar: red on the
	/// opponent, blue-green on the player.
	/// </summary>
	public void ChangeTurn()
	{
		if (TURN == PLAYER_TURN) {
			TURN = OPPONENT_TURN;
			turnSprite.GetComponent<UISprite>().color = Color.red;
			turnSprite.transform.localPosition = opponentAvatarPos;
		} else {
			turnSprite.GetComponent<UISprite>().color = new Color(15/255f, 224/255f, 257/255f, 1);
			turnSprite.transform.localPosition = playerAvatarPos;
			TURN = PLAYER_TURN;
		}
	} // End ChangeTurn
	
	/// <summary>
	/// Restores _prevTurn only when TURN holds -1; any other value is left as it is.
	/// </summary>
	private void RetainTurn () {
		
		if (TURN == -1) {
			TURN = _prevTurn;
		}
	}
	
	
	/// <summary>
	/// Commits the computer's chosen line as an AI move. Ids start at 1 in DrawGrid, so 0 or a
	/// negative value does nothing.
	/// </summary>
	public void UpdateAIMove(int lineId)
	{
		if(lineId>0){
			GetLine(lineId).LineSelection(lineId, DOER_AI);
		}
	}
	
	
	/// <summary>
	/// State of the computer-move blink: the chosen id, frames spent in the current phase, the
	/// current alpha, the line being blinked, whether a blink is running, and how many phases have
	/// finished.
	/// </summary>
	int _lineSelectedByAI;
	
	int lineAnimationCounter = 0;
	float currentAlpha = 1f;
	LineBetweenDots lineToBeAnimated;
	
	bool lineAnimationGoingOn = false;
	int lineAnimCnt=0;
	/// <summary>
	/// The computer's move is frame-driven. When it is the opponent's turn in VS_GHOST, a line is
	/// picked, shown red and blinked. The move is only committed after the blink, and
	/// lineAnimationGoingOn stops a second pick while TURN is still OPPONENT_TURN. Nothing moves
	/// while the in-game panel is hidden by the pause menu or the main menu.
	/// </summary>
	void Update(){
		
		// Nothing advances while the in-game panel is hidden, which covers both pause and the main
		// menu.
		if(!ingameElements.activeSelf){
			return;
		}
		
		if(lineAnimationGoingOn){
			
			// Each phase lasts 6 frames, and after 4 phases (bright, dim, bright, dim) the next
			// frame commits the move. That is about 25 frames from pick to commit, and
			// currentAlpha ends at 1 again, ready for the next blink.
			if(lineAnimCnt > 3){
				lineAnimationGoingOn = false;
				lineAnimationCounter = 0;
				lineAnimCnt=0;
				
				// The button alpha is reset to full before the move is committed.
				lineToBeAnimated.SetLineButtonAlpha(1f);
				
				UpdateAIMove(_lineSelectedByAI);
			} else {
				// Exact float comparison is reliable here because currentAlpha is only ever
				// assigned the literals 1f and 0.2f.
				if(currentAlpha == 1f){
					lineToBeAnimated.SetLineButtonAlpha(1f);
					lineAnimationCounter++;
					if(lineAnimationCounter > 5){
						lineAnimCnt++;
						currentAlpha=0.2f;
						lineAnimationCounter = 0;
					}
				} else if(currentAlpha == 0.2f){
					lineToBeAnimated.SetLineButtonAlpha(0.2f);
					lineAnimationCounter++;
					if(lineAnimationCounter > 5){
						lineAnimCnt++;
						currentAlpha=1f;
						lineAnimationCounter = 0;
					}
				}

			}
			
		} else {
			// A computer move is started only in VS_GHOST, only while free lines remain, and only
			// when no blink is running. If TURN is still OPPONENT_TURN after a commit, the next
			// frame picks another line.
			if(_availablelinesArray.Count>0 && GAME_TYPE == GAME_TYPES.VS_GHOST){
				if (TURN == OPPONENT_TURN) {
					
					// The pick is tinted red and its button object is destroyed right away, a full
					// blink before the line is committed through UpdateAIMove.
					_lineSelectedByAI = _aI.MakeMove();
					lineToBeAnimated = GetLine(_lineSelectedByAI);
					lineToBeAnimated.lineSprite.color = Color.red;
					Object.Destroy(lineToBeAnimated._lineButton);
					
					lineAnimationGoingOn = true;
					lineAnimationCounter = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Adds this match's session score to the stored total and saves it straight away, then calls
	/// PostScore.
	/// </summary>
	private void CalculateScore(){
		
		SCORE_TOTAL += SCORE_SESSION;

		// PlayerPrefs stores ints only, so the unsigned total is cast to int when saved.
		PlayerPrefs.SetInt("SCORE_TOTAL",(int)SCORE_TOTAL);

		PlayerPrefs.Save();

		PostScore();
	} // End CalculateScore

	public void PostScore(){

	}

	/// <summary>
	/// Reads the "publish_actions" pref: 1 means true, while 0, a missing key or any other value
	/// means false.
	/// </summary>
	public bool IsPublishPermission(){
		if(PlayerPrefs.GetInt("publish_actions",0)==0){
			return false;
		} else if(PlayerPrefs.GetInt("publish_actions",0)==1){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Forwards the level string to the current AI; _aI must already exist, as it does at the end
	/// of Init.
	/// </summary>
	public void SetDifficulty(string str){
		_aI.SetDifficulty(str);
	}
} // End DotsManager
