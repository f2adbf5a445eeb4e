using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Handles the AI behaviour on the AI's turn.
/// </summary>
public class AI
{
	private DotsManager _dotsManager;
	
	private int _difficultyLevel;
	private int HARD = 1;
	private int EASY = 0;
	
	private bool _isPrimaryTestDone;
	
	private List<int> _newAvailablelinesArray;
	public List<int> _availablelinesArray;
	private List<int> _tempFixedLinesArray;

	private int numOfBoxes;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="AI"/> class.
	/// </summary>
	/// <param name="dotsM">Dots manager.</param>
	public AI(DotsManager dotsM)
	{
		// Shares the manager's list rather than copying it, so moves made by the manager show up
		// here.
		_availablelinesArray = dotsM._availablelinesArray;
		
		_isPrimaryTestDone = false;
		_dotsManager = dotsM;
		
		_tempFixedLinesArray = new List<int>();
	}

	/// <summary>
	/// This method is called when the AI has to take its turn.
	/// Depending on the difficulty level, the AI's turn would vary.
	/// </summary>
	public int MakeMove()
	{
		//-- if Easy Level
		if(_difficultyLevel == EASY)
		{
			for(int i = 0; i < _availablelinesArray.Count; i ++)
			{
				if(BoxFormationTest(_availablelinesArray[i]) > 0) //-- we can complete a box
				{
					return _availablelinesArray[i]; //-- complete the box with the first box-completing line--//
				}
			}
			
			//-- if there is no way to complete a box on the first move--//
			return _availablelinesArray[Random.Range(0, _availablelinesArray.Count)];
		}
		else
		{
			//-- perform a primary task of finding if there is an option that would complete the box
			for(int i = 0; i < _availablelinesArray.Count; i ++)
			{
				if(BoxFormationTest(_availablelinesArray[i]) > 0) //-- we can complete a box
				{
					return _availablelinesArray[i]; //-- complete the box with the first box-completing line--//
				}
			}

			// The random safe-move search runs only until it first fails; Init or SetDifficulty
			// resets it.
			if(!_isPrimaryTestDone)
			{
				bool isFirstStepTaken = false;
				for(int i = 0; i < _availablelinesArray.Count; i ++)
				{
					numOfBoxes = 0;
					int currentPickId = 0;
					if(!isFirstStepTaken)
					{
						// The first probe is a random line; after a probe that would give boxes
						// away, the scan restarts from index 0 and walks in order.
						currentPickId = Random.Range(0, _availablelinesArray.Count);
					}
					else
					{
						currentPickId = i;
					}
					
					int boxesClosed = BoxFormationTest(_availablelinesArray[currentPickId]);
					if(boxesClosed == 0) //-- if selecting this option would not complete a box
					{
					    _newAvailablelinesArray = new List<int>();
						for(int k = 0; k < _availablelinesArray.Count; k ++)
						{
							_newAvailablelinesArray.Add(_availablelinesArray[k]);
						}

						TestForPlayerBehaviour(_availablelinesArray[currentPickId]);

						// Undoes the temporary _isFixed marks made by the simulation, or later
						// tests would see lines that were never drawn.
						for(int k = 0; k < _tempFixedLinesArray.Count; k ++)
						{
							_dotsManager.GetLine(_tempFixedLinesArray[k])._isFixed = false;
						}
						_tempFixedLinesArray.Clear();

						// No boxes follow for the opponent, so this line is safe to play.
						if(numOfBoxes == 0)
						{
							return _availablelinesArray[currentPickId];
						}

						if(!isFirstStepTaken)
						{
							isFirstStepTaken = true;
							i = -1;
						}
					}
				}
			}
			
			_isPrimaryTestDone = true;
			
			// Fallback when every line gives something away: pick randomly among the lines that
			// hand over the fewest boxes.
			int lowestNumOfBoxesGiven = 99999;
			List<int> lowestNumOfBoxesGivenIdsList = new List<int>();
			for(int i = 0; i < _availablelinesArray.Count; i ++)
			{
				numOfBoxes = 0;
				_newAvailablelinesArray = new List<int>();
				for(int k = 0; k < _availablelinesArray.Count; k ++)
				{
					_newAvailablelinesArray.Add(_availablelinesArray[k]);
				}
				
				TestForPlayerBehaviour(_availablelinesArray[i]);
				for(int k = 0; k < _tempFixedLinesArray.Count; k ++)
				{
					_dotsManager.GetLine(_tempFixedLinesArray[k])._isFixed = false;
				}
				_tempFixedLinesArray.Clear();

				if(lowestNumOfBoxesGiven > numOfBoxes)
				{
					lowestNumOfBoxesGiven = numOfBoxes;
					lowestNumOfBoxesGivenIdsList.Clear();
					lowestNumOfBoxesGivenIdsList.Add(i);
				}
				else if(lowestNumOfBoxesGiven == numOfBoxes)
				{
					lowestNumOfBoxesGivenIdsList.Add(i);
				}
			}
			
			int randomLowestIndex = Random.Range(0, lowestNumOfBoxesGivenIdsList.Count);
			return _availablelinesArray[lowestNumOfBoxesGivenIdsList[randomLowestIndex]];
		}
	}
	
	/// <summary>
	/// Inits the move logic
	/// </summary>
	public void Init()
	{
		_isPrimaryTestDone = false;
	}
	
	/// <summary>
	/// Sets the level of difficulty.
	/// </summary>
	/// <param name="str">String.</param>
	public void SetDifficulty(string str)
	{
		if(str == "Easy"){_difficultyLevel = EASY;}else{_difficultyLevel = HARD;}
		Init();
	}
	
	/// <summary>
	/// Tests if the player did not complete any box after this move
	/// </summary>
	/// <param name="lineId">Line identifier.</param>
	private void TestForPlayerBehaviour(int lineId)
	{
		int k1 = 0;
		// Records the line so the caller can clear its _isFixed mark afterwards.
		_tempFixedLinesArray.Add(lineId);
		_dotsManager.GetLine(lineId)._isFixed = true;
		
		// Takes the line out of the working copy so the recursion never tests it again.
		int index = _newAvailablelinesArray.IndexOf(lineId);
		if(index >= 0)
		{
			_newAvailablelinesArray.RemoveAt(index);
		}
		
		//-- for sec analysis
		for(k1 = 0; k1 < _newAvailablelinesArray.Count; k1 ++)
		{
			// Every line that would now close a box is assumed taken, and the chain is followed on
			// from there.
			int boxesClosed = BoxFormationTest(_newAvailablelinesArray[k1]);
			if(boxesClosed != 0)
			{
				numOfBoxes += boxesClosed;
				TestForPlayerBehaviour(_newAvailablelinesArray[k1]);
				// The count is added before and after the recursion, so each box in the chain
				// counts twice; only relative totals are compared.
				numOfBoxes += boxesClosed;
			}
		}
	}
	
	/// <summary>
	/// Should we fix this line to make a new box?
	/// </summary>
	/// <returns>The formation test.</returns>
	/// <param name="lineId">Line identifier.</param>
	private int BoxFormationTest(int lineId)
	{
		int boxesClosed = 0;
		
		// Three neighbours means an edge line bordering one box; six means an inner line bordering
		// two, listed as two groups of three.
		if(_dotsManager._lineConnnectionsArray[lineId].Count == 3)
		{
			LineBetweenDots line1 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][0]);
			LineBetweenDots line2 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][1]);
			LineBetweenDots line3 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][2]);

			// A box closes when its other three sides are already fixed; a line with six
			// neighbours can close two boxes at once.
			if(line1._isFixed && line2._isFixed && line3._isFixed)
			{
				boxesClosed ++;
			}
		}
		else if(_dotsManager._lineConnnectionsArray[lineId].Count == 6)
		{
			LineBetweenDots line1 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][0]);
			LineBetweenDots line2 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][1]);
			LineBetweenDots line3 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][2]);
			
			if(line1._isFixed && line2._isFixed && line3._isFixed)
			{
				boxesClosed ++;
			}
			
			LineBetweenDots line4 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][3]);
			LineBetweenDots line5 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][4]);
			LineBetweenDots line6 = _dotsManager.GetLine(_dotsManager._lineConnnectionsArray[lineId][5]);
			
			if(line4._isFixed && line5._isFixed && line6._isFixed)
			{
				boxesClosed ++;
			}
		}
		
		return boxesClosed;
	}
}
