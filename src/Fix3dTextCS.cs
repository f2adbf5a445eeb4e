using UnityEngine;

public class Fix3dTextCS : MonoBehaviour {

	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;

	// Use this for initialization
	void Start () {
		// Runs once in Start, so later edits to text or the flags are not reapplied to the
		// TextMesh.
		gameObject.GetComponent<TextMesh>().text = 
			ArabicSupport.ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
