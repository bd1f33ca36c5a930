/*
 * Ball logic for level 3, reading gametime, the pause and game-over flags, score and
 * currentBoxFaceNumber on Level3Script. LateUpdate holds the ball at y 96 until play starts, then
 * keeps it on a vertical line and nudges it off the top and out of stalls. When a collision with
 * BoxImage finds the colour fits the face, the ball scores and picks a new colour; otherwise it
 * flags game over and vibrates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level3BallScript : MonoBehaviour 
{
	public Rigidbody2D ballBody;
	public float forceValue;
	public float currentPosition;
	public float previousPosition;
	public Sprite[] ballColourSprite;
	public int ballColourSelect;
	public Image ballImage;
	public Level3Script level3ScriptObject;
	public int ballColourNumber;
	public int currentBoxFaceNumber;
	public int countStopped;
	public AudioSource ballBounceAudio;
	public AudioSource alarmAudio;
	
	//code to initialize variables
	void Start () 
	{
		forceValue=400;
		ballImage.sprite=ballColourSprite[0];
	}


	//ball position locked
	void LateUpdate () 
	{
		if (level3ScriptObject.gametime>3f && !level3ScriptObject.gamePauseBool)
		{
			
			currentPosition=transform.localPosition.y;
			transform.localPosition=new Vector2(0,Mathf.Clamp(transform.localPosition.y,-1000f, 100f));
			if (transform.localPosition.y>=98)
			{
				ballBody.AddRelativeForce(Vector2.up* -forceValue);
			}
			// A stall needs zero velocity after 5 seconds, and 35 such frames give an upward kick
			// and reset the count.
			if (level3ScriptObject.gametime>=5f && ballBody.velocity==new Vector2(0,0))
			{
				countStopped=countStopped+1;
			}
			if (countStopped>=35)
			{
				ballBody.AddRelativeForce(Vector2.up* forceValue);
				countStopped=0;
			}
			previousPosition=currentPosition;
		}
		else
		{
			transform.localPosition=new Vector2(0,96);
		}
	}


	//code for when the ball and the box collide
	void OnCollisionEnter2D(Collision2D coll)
     {
          if (coll.gameObject.name=="BoxImage")
          {
			// Face n matches colour index n − 1, so index 5 needs face 6.
			if (level3ScriptObject.currentBoxFaceNumber==ballColourNumber+1)
			{
				ballBody.AddRelativeForce(Vector2.up* forceValue);
				level3ScriptObject.score=level3ScriptObject.score+1;
				ballBounceAudio.Play();
				countStopped=0;
				if (level3ScriptObject.score%10!=0)
				{
					// The upper bound 6 is excluded, giving six colours, 0..5.
					ballColourNumber=Random.Range(0,6);
					ballImage.sprite=ballColourSprite[ballColourNumber];
				}
			}
			else
			{
				level3ScriptObject.gameOverBool=true;
				level3ScriptObject.gamePauseBool=true;
				// The ball goes back to its start height at once, and LateUpdate keeps it there
				// while paused.
				transform.localPosition=new Vector2(0,96);
				alarmAudio.Play();
				StartCoroutine("vib");
			}
        	}
	}


	//vibration for when ball doesn't collide with the right coloured surface
	IEnumerator vib()
	{
		Handheld.Vibrate();
		yield return new WaitForSeconds(0.01f);
		Handheld.Vibrate();
		yield return new WaitForSeconds(0.01f);
		Handheld.Vibrate();
		yield return new WaitForSeconds(0.01f);
		Handheld.Vibrate();
		yield return new WaitForSeconds(0.01f);
		Handheld.Vibrate();
		yield return new WaitForSeconds(0.01f);
		StopAllCoroutines();
	}
}
