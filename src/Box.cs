/*
 * Records which side closed a box and spawns its sprite from a prefab: red for the AI, blue for
 * any other doer.
 */
using UnityEngine;


public class Box {
	public int doer;
	public float xPos;
	public float yPos;
	public GameObject _box;

	public Box(int doer1)
	{
		doer = doer1;
		if (doer == DotsManager.DOER_AI)
		{
			_box = Object.Instantiate(Resources.Load("prefabs/RedRect")) as GameObject;
		}
		else
		{
			_box = Object.Instantiate(Resources.Load("prefabs/BlueRect")) as GameObject;
		}
		// Alpha zero leaves the new sprite invisible when it is created.
		_box.GetComponent<UISprite>().alpha = 0f;
	}
}
