/*
 * Shows the stored high score for each of four levels. Every frame it also hides the lock image
 * and shows the polygon image for each of the first three levels once that level's score reaches
 * its threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectScript : MonoBehaviour {

	public Image lockImage1;
	public Image lockImage2;
	public Image lockImage3;
	public Image polyImage1;
	public Image polyImage2;
	public Image polyImage3;

	public Text Level1HsText;
	public Text Level2HsText;
	public Text Level3HsText;
	public Text Level4HsText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The keys must match these spellings exactly, because PlayerPrefs treats any other
		// spelling as a separate key.
		Level1HsText.text = PlayerPrefs.GetInt ("Level1HighSccore").ToString ();
		Level2HsText.text = PlayerPrefs.GetInt ("Level2HighSccore").ToString ();
		Level3HsText.text = PlayerPrefs.GetInt ("Level3HighSccore").ToString ();
		Level4HsText.text = PlayerPrefs.GetInt ("Level4HighSccore").ToString ();

		// The thresholds are 50, 60 and 70. A missing key reads 0, so that level stays locked.
		if (PlayerPrefs.GetInt ("Level1HighSccore") >= 50) {
			lockImage1.gameObject.SetActive (false);
			polyImage1.gameObject.SetActive (true);
				} else {
						lockImage1.gameObject.SetActive (true);
						polyImage1.gameObject.SetActive (false);
				}

		if (PlayerPrefs.GetInt ("Level2HighSccore") >= 60) {
			lockImage2.gameObject.SetActive (false);
			polyImage2.gameObject.SetActive (true);
		} else {
			lockImage2.gameObject.SetActive (true);
			polyImage2.gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Level3HighSccore") >= 70) {
			lockImage3.gameObject.SetActive (false);
			polyImage3.gameObject.SetActive (true);
		} else {
			lockImage3.gameObject.SetActive (true);
			polyImage3.gameObject.SetActive (false);
		}
		
	}

	// The level buttons: a tap on a shown polygon stores the chosen level.
	public void SelectLevelButton (int level) {
		// LoadingScreenSript reads this key to pick its instructions, sprite and load animation.
		PlayerPrefs.SetInt ("LevelSelected", level);
	}


}
