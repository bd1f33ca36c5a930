/*
 * Drives the level-four ball vertically. Each LateUpdate, once Level4Script's gametime passes 3
 * and the game is not paused, it pins the ball to x 0, clamps its height, and pushes it down near
 * the top or up when it has stalled. A hit on BoxImage either scores and recolours the ball when
 * the box face matches the ball's colour, or ends the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level4BallScript : MonoBehaviour {

	public Rigidbody2D ballBody;
	public float forceValue;
	public float currentPosition;
	public float previousPosition;


	public Sprite[] ballColourSprite;
	public int ballColourSelect;
	public Image ballImage;

	public Level4Script level4ScriptObject;

	public int ballColourNumber;

	public  int currentBoxFaceNumber;
	public int countStopped;

	public AudioSource ballBounceAudio;
	public AudioSource alarmAudio;

	


	void Start () {
		forceValue = 400.0f;
		ballImage.sprite = ballColourSprite [0];


	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Before 3 seconds of gametime, and whenever paused, the else branch parks the ball at
		// height 96.
		if (level4ScriptObject.gametime > 3.0f && level4ScriptObject.gamePauseBool == false) {



		currentPosition = transform.localPosition.y;

		// Forcing x to 0 keeps motion vertical, and y stays within -1000 to 100.
		transform.localPosition = new Vector2 (0,Mathf.Clamp(transform.localPosition.y, -1000.0f, 100.0f));

			// From 98, just below the 100 ceiling, a downward force sends the ball back to the
			// box.
			if (transform.localPosition.y >= 98.0f) {

				ballBody.AddRelativeForce (Vector2.up * -forceValue);
			}
			// Frames with velocity exactly zero add up here, and moving again does not clear the
			// count; only the kick below or a matching hit resets it.
			if (level4ScriptObject.gametime >= 5.0f &&  ballBody.velocity == new Vector2(0.0f,0.0f)) {
				countStopped++;
			}

			if (countStopped >= 35) {
				ballBody.AddRelativeForce (Vector2.up * forceValue);
				countStopped = 0;
			}

		previousPosition = currentPosition;

	}

		else {
			transform.localPosition = new Vector2 (0.0f, 96.0f);
		}
	}

	void OnCollisionEnter2D (Collision2D coll){

		if (coll.gameObject.name == "BoxImage") {
						// Face numbers run one above colour indices: colour 0 matches face 1, and
						// colour 6 matches face 7.
						if(level4ScriptObject.currentBoxFaceNumber == ballColourNumber + 1){

				ballBody.AddRelativeForce (Vector2.up * forceValue);
				level4ScriptObject.score++;
				ballBounceAudio.Play ();
				countStopped = 0;
				// On scores of 10, 20 and so on, the ball keeps its colour.
				if (level4ScriptObject.score % 10 != 0) {

					// Random.Range with ints excludes the upper bound, giving colours 0 to 6.
					ballColourNumber = Random.Range (0, 7);
					ballImage.sprite = ballColourSprite [ballColourNumber];
				}

					}
			else {

				// Setting the pause flag sends LateUpdate into its else branch, which keeps the
				// ball parked.
				level4ScriptObject.gameOverBool = true;
				level4ScriptObject.gamePauseBool = true;
				transform.localPosition = new Vector2(0.0f,96.0f); 
				alarmAudio.Play();
				StartCoroutine("vib");
			}
					}

	}

	/// <summary>
	/// Vibrates five times 0.01 s apart; StopAllCoroutines then stops every coroutine on this
	/// component.
	/// </summary>
	IEnumerator vib() {

		Handheld.Vibrate ();
		yield return new WaitForSeconds (0.01f);
		Handheld.Vibrate ();
		yield return new WaitForSeconds (0.01f);
		Handheld.Vibrate ();
		yield return new WaitForSeconds (0.01f);
		Handheld.Vibrate ();
		yield return new WaitForSeconds (0.01f);
		Handheld.Vibrate ();
		yield return new WaitForSeconds (0.01f);
		StopAllCoroutines ();
	}
}
