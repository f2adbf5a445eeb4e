/*
 * Models one selectable line between two ScreenDots on the board. The constructor creates two
 * objects: a faint sprite that draws the line and a separate button object whose click runs
 * LinePressed. LinePressed checks the game type and whose turn it is, then calls LineSelection.
 * LineSelection removes the button through DotsManager, colours the sprite by who drew it and
 * reports the line to DotsManager.UpdateFixedLinesArray. _isFixed makes sure each line is taken at
 * most once.
 */
using UnityEngine;
using System.Collections.Generic; //to use Generic List

public class LineBetweenDots
{
    private const int HORIZONTAL = 0;
    private const int VERTICAL = 1;
	/// <summary>
	/// False until LineSelection succeeds; every click and selection path checks it first, so a
	/// taken line can't be taken again.
	/// </summary>
	public bool _isFixed;//if line already selected or not
	private int _lineId;
	public int _lineType;
	public ScreenDots _dot1;
	public ScreenDots _dot2;
	private DotsManager _dotsManager;
	public GameObject _lineButton;
    public GameObject _lineSprite;
    public UISprite lineSprite;
    public UISprite lineButtonSP;

	//CONSTRUCTOR
	public LineBetweenDots (
		DotsManager dotsManager, int id, ScreenDots dot1, ScreenDots dot2, int lineType)
	{
		_dotsManager = dotsManager;
		//Dots between which the line is created
		_dot1 = dot1;
		_dot2 = dot2;
		_lineType = lineType;
		_lineId = id;

		//Initialise Lines
		Init ();

        // The sprite starts nearly transparent at alpha 0.05, so untaken lines show only as faint
        // hints until selected.
        _lineSprite = Object.Instantiate(Resources.Load("prefabs/LineSprite")) as GameObject;
        lineSprite = _lineSprite.GetComponent<UISprite>();
        lineSprite.alpha = .05f;
        _lineButton = Object.Instantiate(Resources.Load("prefabs/Line")) as GameObject;
        // Clicks on the button object, not the sprite, are what select this line.
        _lineButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(LinePressed));
	}
    
	void Init ()
	{
		_isFixed = false;
	}
    
	//-----------***Get Set function----
	public int GetLineId ()
	{
		return _lineId;
	}
	//--------------------------------
    
	//Method called when button is clicked
	public void LinePressed ()
	{
        // In MULTI_PLAYER and VS_GHOST, clicks count only on the local player's turn and are
        // recorded as DOER_PLAYER; other game types ignore clicks.
        if(DotsManager.GAME_TYPE == DotsManager.GAME_TYPES.MULTI_PLAYER)
        {
            if (_dotsManager.GetTurn() == DotsManager.PLAYER_TURN)
            {
                if (_isFixed == false)
                {
                    LineSelection(_lineId, DotsManager.DOER_PLAYER);
                }
            }
        }
        else if(DotsManager.GAME_TYPE == DotsManager.GAME_TYPES.VS_GHOST)
        {
            if (_dotsManager.GetTurn() == DotsManager.PLAYER_TURN)
            {
                if (_isFixed == false)
                {
                    LineSelection(_lineId, DotsManager.DOER_PLAYER);
                }
            }
        }
        else if (DotsManager.GAME_TYPE == DotsManager.GAME_TYPES.VS_FRIEND)
        {
            if (_dotsManager.GetTurn() == DotsManager.PLAYER_TURN)
            {
                if (_isFixed == false)
                {
                    LineSelection(_lineId, DotsManager.DOER_PLAYER);
                }
            }
            else if (_dotsManager.GetTurn() == DotsManager.OPPONENT_TURN)
            {
                if (_isFixed == false)
                {
                    LineSelection(_lineId, DotsManager.DOER_AI);
                }
            }
        }
	}
    
    // Set Line alpha. Used to indicate to user for line selection
    public void SetLineButtonAlpha(float alpha)
    {
        // Changes the drawn line sprite, not the button object, despite the method's name.
        lineSprite.alpha = alpha;
    }
	/// <summary>
	/// The line recorded is always this object's _lineId; the doer chooses the colour and is passed
	/// on to DotsManager.
	/// </summary>
	public void LineSelection (int lineId, int doer)
	{
        if (_isFixed == false)
        {
            if (doer == DotsManager.DOER_PLAYER)
			{
                // don't show line button for this line
                if (_lineButton != null)
                {
                    _dotsManager.DestroyLine(_lineButton);
                }
                // Player lines become fully opaque in this blue; every other doer gets red.
                lineSprite.finalAlpha = 1;
                lineSprite.color = new Color(104.0f / 255, 189.0f / 255, 249.0f / 255);
			}
			else
			{
                // don't show line button for this line
                if (_lineButton != null)
                {
                    _dotsManager.DestroyLine(_lineButton);
                }
                lineSprite.finalAlpha = 1;
                lineSprite.color = Color.red;
			}
            
            // Marked fixed before reporting to DotsManager, so any repeated call for this line
            // does nothing.
            _isFixed = true;

            // update fixed lines array
			_dotsManager.UpdateFixedLinesArray (_lineId, doer);
		}
	}
}
