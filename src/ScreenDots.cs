/*
 * Holds one grid dot's board position and its invisible sprite object; i is the row and j the
 * column.
 */
using UnityEngine;
using System.Collections.Generic; //to use Generic List

public class ScreenDots
{
	public float xPos;
	public float yPos;
	public GameObject _dot;
	public string name = string.Empty;
	
	public ScreenDots (int i, int j, float _blockWidth, float _blockHeight, float _startPointXPosition, float _startPointYPosition)
	{
        // With start x -200, block width 100 and j = 2, xPos is -200 + 200 = 0; yPos grows the
        // same way with i.
        xPos = _startPointXPosition + (j * _blockWidth);
		yPos =  _startPointYPosition + (i * _blockHeight);
        _dot = GameObject.Instantiate(UnityEngine.Resources.Load("prefabs/Dot")) as GameObject;
		// Dots start fully transparent.
		_dot.GetComponent<UISprite> ().alpha = 0;
	}
}
