/*
 * Sets the sibling UILabel's text from the "Language" preference. A missing preference counts as
 * "english"; any other stored value shows the Arabic text passed through ArabicFixer.Fix.
 */
using UnityEngine;
using ArabicSupport;

public class Translate : MonoBehaviour {

    public string englishText;
    public string arabicText;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable ()
    {
        if (PlayerPrefs.GetString("Language", "english") == "english")
        {
            GetComponent<UILabel>().text = englishText;
        }
        else
        {
            GetComponent<UILabel>().text = ArabicFixer.Fix(arabicText);
        }
    }

    /// <summary>
    /// Same choice as OnEnable, so callers can reapply the language without disabling and
    /// re-enabling the object.
    /// </summary>
    public void UpdateText()
    {
        if (PlayerPrefs.GetString("Language", "english") == "english")
        {
            GetComponent<UILabel>().text = englishText;
        }
        else
        {
            GetComponent<UILabel>().text = ArabicFixer.Fix(arabicText);
        }
    }
}
