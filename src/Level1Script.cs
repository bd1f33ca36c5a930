/*
 * Runs level 1 with a four-faced box. Update counts game time, shows the Ready, Steady, Go
 * countdown, releases the ball at 4 seconds and then turns the box toward the targetAngle set by
 * the rotate buttons. Each frame it also maps the box angle to currentBoxFaceNumber, which
 * BallScript compares with the ball colour, sets gravity and kick force from the score, and saves
 * scores to PlayerPrefs. BallScript reports a miss through gameOverBool, which Update consumes
 * once by calling GameOverFunction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level1Script : MonoBehaviour 
{
	public Animator anim;
	public Text readySetGoText;
	public float gametime=0;
	public Image ballImage;
	public Image boxImage;
	public int angleCount;
	public int previousAngleCount;
	public SceenTransitionScript screenTransitionScript;
	public bool startGameBool=false;
	public bool levelreadyBool=false;
	public bool gamePauseBool=true;
	public Text scoreBoardText;
	public float targetAngle;
	public float turnSpeed;
	public int currentBoxFaceNumber;
	public bool gameOverBool=false;
	public bool game=false;
	public int score;
	public BallScript ballScriptObject;
	public bool rotateBoxImageBool;

	//code to initialize the variables
	void Start () 
	{
		readySetGoText.text="Ready";
		angleCount=1;
		previousAngleCount=1;
		turnSpeed=20;
		score=0;
	}


	//code for the main game loop
	void Update () 
	{
		scoreBoardText.text="Score: "+score;
		gametime=gametime+Time.deltaTime;

		//speed 1
		if (score==0)
		{
			// Each step is applied only while the score equals its value, and the ball keeps those
			// values until the next step, so at 15 points the force stays at 550 from step 2.
			ballScriptObject.ballBody.gravityScale=1;
			ballScriptObject.forceValue=400;
		}
		//speed 2
		if (score==10)
		{
			ballScriptObject.forceValue=550;
			ballScriptObject.ballBody.gravityScale=1.25f;
		}
		//speed 3
		if (score==20)
		{
			ballScriptObject.ballBody.gravityScale=1.5f;
			ballScriptObject.forceValue=600;
		}
		//speed 4
		if (score==30)
		{
			ballScriptObject.ballBody.gravityScale=1.75f;
			ballScriptObject.forceValue=625;
		}
		//speed 5
		if (score==40)
		{
			ballScriptObject.ballBody.gravityScale=2;
			ballScriptObject.forceValue=650;
		}
		//speed 6
		if (score==50)
		{
			ballScriptObject.ballBody.gravityScale=2.25f;
			ballScriptObject.forceValue=675;
		}
		//speed 7
		if (score==60)
		{
			ballScriptObject.ballBody.gravityScale=2.5f;
			ballScriptObject.forceValue=700;
		}
		//speed 8
		if (score==70)
		{
			ballScriptObject.ballBody.gravityScale=2.75f;
			ballScriptObject.forceValue=725;
		}
		//speed 9
		if (score==80)
		{
			ballScriptObject.ballBody.gravityScale=3f;
			ballScriptObject.forceValue=750;
		}
		//speed 10
		if (score==90)
		{
			ballScriptObject.ballBody.gravityScale=3.25f;
			ballScriptObject.forceValue=800;
		}
		//speed 11
		if (score==100)
		{
			ballScriptObject.ballBody.gravityScale=3.5f;
			ballScriptObject.forceValue=850;
		}
		//speed 12
		if (score==110)
		{
			ballScriptObject.ballBody.gravityScale=3.75f;
			ballScriptObject.forceValue=875;
		}
		//speed 13
		if (score==120)
		{
			ballScriptObject.ballBody.gravityScale=4;
			ballScriptObject.forceValue=900;
		}


		//saves the last played score and the high score
		PlayerPrefs.SetInt("Level1LastPlayedScore",score);
		// The stored high score reads as 0 when the key is absent, so it changes only when the
		// current score is higher.
		if (score>PlayerPrefs.GetInt("Level1HighSccore"))
		{
			PlayerPrefs.SetInt("Level1HighSccore",score);
		}

		//sets the current box face number
		if (boxImage.transform.eulerAngles.z == 0)
		{
			currentBoxFaceNumber=1;
		}
		// eulerAngles.z lies in 0..360, so face 1 is the band 315..360 plus 0..45. Faces 2, 3 and
		// 4 follow in 90-degree bands, so 200 degrees gives face 3.
		if ((boxImage.transform.eulerAngles.z>=-45 && boxImage.transform.eulerAngles.z<45) || boxImage.transform.eulerAngles.z>=315)
		{
			currentBoxFaceNumber=1;
		}
		if (boxImage.transform.eulerAngles.z>=45 )
		{
			if (boxImage.transform.eulerAngles.z<135)
			{
				currentBoxFaceNumber=2;
			}	
		}
		if (boxImage.transform.eulerAngles.z>=135 )
		{
			if (boxImage.transform.eulerAngles.z<225)
			{
				currentBoxFaceNumber=3;
			}	
		}
		if (boxImage.transform.eulerAngles.z>=225 )
		{
			if (boxImage.transform.eulerAngles.z<315)
			{
				currentBoxFaceNumber=4;
			}	
		}



		//runs the game initialization code
		if (gametime<2f)
		{
			// For the first 2 seconds the box, ball colour and face are reset every frame and the
			// ball stays kinematic, so nothing moves before the countdown.
			boxImage.transform.rotation=Quaternion.Euler(0, 0, 0);
			ballScriptObject.ballImage.sprite=ballScriptObject.ballColourSprite[0];
			ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic=true;
			readySetGoText.text="Ready";
			angleCount=1;
			targetAngle=0;
			currentBoxFaceNumber=1;
			ballScriptObject.ballColourNumber=0;
		}
		//game code
		else
		{
			// Slerp with t = turnSpeed × deltaTime eases the box toward the target. At 60 frames
			// per second t is about 0.33, so each frame closes a third of the remaining angle.
			boxImage.transform.rotation=Quaternion.Slerp(boxImage.transform.rotation,Quaternion.Euler(0,0,targetAngle),turnSpeed*Time.deltaTime);
		}


		//displays the ready set go text
		if (gametime>=2 && gametime<=3)
		{
			// The ranges share their ends, and the else-if order lets the earlier text win, so at
			// exactly 3 seconds the text is Steady.
			readySetGoText.text="Steady";
		}
		else if (gametime>=3 && gametime<=4)
		{
			readySetGoText.text="Go";
		}
		else if (gametime>=4 && gametime<=5 && !levelreadyBool)
		{
			readySetGoText.text="";
			levelreadyBool=true;
			gamePauseBool=false;
			// The ball is released once, on the first frame from 4 seconds, so a game over before 5
			// seconds stays. The ball script also needs gamePauseBool false before it lets the ball
			// move.
			ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic=false;
		}


		//game start code
		if (startGameBool==true)
		{
			GameStartFunction();
			startGameBool=false;
		}


		//game over code
		if (gameOverBool==true)
		{
			GameOverFunction();
			gameOverBool=false;
		}
	}


	//code when game starts
	public void GameStartFunction()
	{
		// Puts the ball back at its start height of 96 and the count at face 1; targetAngle is
		// left as it is.
		ballImage.transform.localPosition=new Vector3(0,96,0);
		angleCount=1;
		
	}


	//code to rotate the box left
	public void RotateLeftButton()
	{
		previousAngleCount=angleCount;
		rotateBoxImageBool=false;
		// Left counts up and wraps 4 to 1, and right counts down and wraps 1 to 4. Count 1 aims at
		// 360, the same rotation as 0, so from 4 a left press gives count 1 and angle 360.
		angleCount=angleCount+1;
		if (angleCount<1)
		{
			angleCount=4;
		}
		if (angleCount>4)
		{
			angleCount=1;
		}
		if (angleCount==1)
		{
			targetAngle=360;
		}
		else if (angleCount==2)
		{
			targetAngle=90;
		}
		else if (angleCount==3)
		{
			targetAngle=180;
		}
		else if (angleCount==4)
		{
			targetAngle=270;
		}
	}


	//code to rotate the box right 
	public void RotateRightButton()
	{
		previousAngleCount=angleCount;
		rotateBoxImageBool=true;
		angleCount=angleCount-1;
		if (angleCount<1)
		{
			angleCount=4;
		}
		if (angleCount>4)
		{
			angleCount=1;
		}
		if (angleCount==1)
		{
			targetAngle=360;
		}
		else if (angleCount==2)
		{
			targetAngle=90;
		}
		else if (angleCount==3)
		{
			targetAngle=180;
		}
		else if (angleCount==4)
		{
			targetAngle=270;
		}
	}


	//function for when the game ends
	public void GameOverFunction()
	{
		// Making the ball kinematic stops it falling. The pause animation played depends on the
		// LevelSelected preference, and a value outside 1..6 plays none.
		ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic=true;

		if (PlayerPrefs.GetInt("LevelSelected")==1)
		{
			anim.Play("Level1PauseAnimation");
		}
		else if (PlayerPrefs.GetInt("LevelSelected")==2)
		{
			anim.Play("Level2PauseAnimation");
		}
		else if (PlayerPrefs.GetInt("LevelSelected")==3)
		{
			anim.Play("Level3PauseAnimation");
		}
		else if (PlayerPrefs.GetInt("LevelSelected")==4)
		{
			anim.Play("Level4PauseAnimation");
		}
		else if (PlayerPrefs.GetInt("LevelSelected")==5)
		{
			anim.Play("Level5PauseAnimation");
		}
		else if (PlayerPrefs.GetInt("LevelSelected")==6)
		{
			anim.Play("Level6PauseAnimation");
		}
	}
}
