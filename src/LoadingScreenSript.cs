/*
 * Runs the loading screen for the level stored under LevelSelected. Each frame it shows that
 * level's instructions and polygon sprite and counts time. After three seconds it widens a green
 * bar and then plays a reverse animation. Once that animation is 90% through, it plays the level's
 * load animation. loadTime, greenImageScaleX and loadGameBool carry this progress between frames
 * and are reset after loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenSript : MonoBehaviour {
	public float loadTime;
	public Image greenLoadSlideImage;
	public float greenImageScaleX;
	public Animator anim;
	public AnimatorStateInfo currentState;

	public Text instructionText;
	public bool loadGameBool;

	public Image polygonImage;
	public Sprite[] polygonSprite;

	void Start () {
		loadGameBool = false;
		greenImageScaleX = 0.0f;
	
	}
	

	// Update is called once per frame
	void Update () {

		// The sprite index is the level minus one. Values outside 1 to 4 leave the text and sprite
		// as they were.
		if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
						instructionText.text = "- Hi " + PlayerPrefs.GetString ("PlayerName") + "\n- There are four sides of the polygon as shown in the figure below \n- match the colour of the ball with the side of the polygon \n- touch the left side of the screen to rotate the polygon towards left \n- touch the right side of the screen to rotate the polygon towards right";
			polygonImage.sprite = polygonSprite[0];
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
						instructionText.text = "- Hi " + PlayerPrefs.GetString ("PlayerName") + "\n- There are five sides of the polygon as shown in the figure below\n- match the colour of the ball with the side of the polygon \n- touch the left side of the screen to rotate the polygon towards left \n- touch the right side of the screen to rotate the polygon towards right";
			polygonImage.sprite = polygonSprite[1];
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
						instructionText.text = "- Hi " + PlayerPrefs.GetString ("PlayerName") + "\n- There are six sides of the polygon as shown in the figure below\n- match the colour of the ball with the side of the polygon \n- touch the left side of the screen to rotate the polygon towards left \n- touch the right side of the screen to rotate the polygon towards right";
			polygonImage.sprite = polygonSprite[2];
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {
						instructionText.text = "- Hi " + PlayerPrefs.GetString ("PlayerName") + "\n- There are seven sides of the polygon as shown in the figure below\n- match the colour of the ball with the side of the polygon \n- touch the left side of the screen to rotate the polygon towards left \n- touch the right side of the screen to rotate the polygon towards right";
			polygonImage.sprite = polygonSprite[3];
				}

		// This state is read before any anim.Play later in this frame, so the check below reacts
		// no earlier than the next frame.
		currentState = anim.GetCurrentAnimatorStateInfo (0);		
		
		
		// The time keeps growing until a load resets it, so the bar stage runs every frame after
		// the first 3 seconds.
		loadTime += Time.deltaTime;

		if (loadTime >= 3.0f) {

			// The bar grows by a fixed 0.005 per frame, not by frame time, so filling from 0 takes
			// about 200 frames (about 3.3 s at 60 fps).
			if(greenImageScaleX <= 1.0f){
				greenImageScaleX += 0.005f;
			greenLoadSlideImage.transform.localScale = new Vector3(greenImageScaleX,1.0f,1.0f);
		}
		else {
				// This runs each frame while the bar is past 1, until the check below resets the
				// scale to 0.
				loadGameBool = true;
				anim.Play ("LoadingScreenAnimationReverse");
		}
		}




		// Loading needs the reverse state to be at least 90% done and the flag set. Clearing the
		// flag and zeroing the scale and time stops this from firing again on the next frame.
		if (currentState.IsName ("LoadingScreenAnimationReverse") && currentState.normalizedTime >= 0.9f && loadGameBool == true) {
						
				loadGame ();
				loadGameBool =false;
				greenImageScaleX = 0.0f;
				loadTime = 0.0f;
			}
	}

	/// <summary>
	/// Empties the bar and plays the load animation for levels 1 to 6; any other value plays
	/// nothing.
	/// </summary>
	public void loadGame() {
		greenImageScaleX = 0.0f;
		greenLoadSlideImage.transform.localScale = new Vector3(greenImageScaleX,1.0f,1.0f);

		if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
						anim.Play ("LoadLevel1Animation");
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
						anim.Play ("LoadLevel2Animation");
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
						anim.Play ("LoadLevel3Animation");
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {	
						anim.Play ("LoadLevel4Animation");
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 5) {
						anim.Play ("LoadLevel5Animation");
				} else if (PlayerPrefs.GetInt ("LevelSelected") == 6) {
						anim.Play ("LoadLevel6Animation");
				}
	}
}
