/*
 * Moves the level 1 ball. LateUpdate holds it at its start until Level1Script unpauses play, then
 * keeps it on a vertical line and kicks it if it stalls. A hit on the object named BoxImage is
 * checked against the script's currentBoxFaceNumber: a match bounces the ball and adds a point,
 * and a miss raises the game-over and pause flags. Level1Script raises forceValue and gravity as
 * the score grows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BallScript : MonoBehaviour 
{
	public Rigidbody2D ballBody;
	public float forceValue;
	public float currentPosition;
	public float previousPosition;
	public Sprite[] ballColourSprite;
	public int ballColourSelect;
	public Image ballImage;
	public Level1Script level1ScriptObject;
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
		if (level1ScriptObject.gametime>3f && !level1ScriptObject.gamePauseBool)
		{
			
			currentPosition=transform.localPosition.y;
			transform.localPosition=new Vector2(0,Mathf.Clamp(transform.localPosition.y,-1000f, 100f));
			// Near the cap of 100, a downward push turns the ball back.
			if (transform.localPosition.y>=98)
			{
				ballBody.AddRelativeForce(Vector2.up* -forceValue);
			}
			// After 35 LateUpdate frames at exactly zero velocity the ball gets an upward kick, so
			// it cannot rest on the box.
			if (level1ScriptObject.gametime>=5f && ballBody.velocity==new Vector2(0,0))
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
			// Colour index 0..3 must match face 1..4, so a ball with index 2 needs face 3.
			if (level1ScriptObject.currentBoxFaceNumber==ballColourNumber+1)
			{
				ballBody.AddRelativeForce(Vector2.up* forceValue);
				level1ScriptObject.score=level1ScriptObject.score+1;
				ballBounceAudio.Play();
				countStopped=0;
				// On each tenth point the colour stays the same, as when the score goes from 9 to
				// 10.
				if (level1ScriptObject.score%10!=0)
				{
					ballColourNumber=Random.Range(0,4);
					ballImage.sprite=ballColourSprite[ballColourNumber];
				}
			}
			else
			{
				level1ScriptObject.gameOverBool=true;
				level1ScriptObject.gamePauseBool=true;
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
