/*
 * Runs the five-faced box of level 2. The box starts at 180 degrees, the rotate buttons step
 * targetAngle by 72 degrees, and after the first 2 seconds Update eases the box toward it. Update
 * also turns the box angle into currentBoxFaceNumber for Level2BallScript, sets the ball's gravity
 * and kick from the score, saves scores, plays the countdown and releases the ball at 4 seconds. A
 * miss reported by the ball through gameOverBool leads to one GameOverFunction call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level2Script : MonoBehaviour 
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
	public Level2BallScript ballScriptObject;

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
			// There are thirteen steps, keyed on the exact scores 0, 10 … 120. Between steps the
			// ball keeps the last values, and past 120 it stays at gravity 4 and force 900.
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
		PlayerPrefs.SetInt("Level2LastPlayedScore",score);
		// The stored high score reads as 0 if the key is absent, so any positive first score is
		// saved.
		if (score>PlayerPrefs.GetInt("Level2HighSccore"))
		{
			PlayerPrefs.SetInt("Level2HighSccore",score);
		}

		//sets the current box face number
		if (boxImage.transform.eulerAngles.z == 0)
		{
			currentBoxFaceNumber=1;
		}
		// The face bands are 72 degrees wide and centred on the button targets: 180 falls in
		// 144..216 for face 1, 252 in 216..288 for face 2, and so on round to 108 for face 5.
		if (boxImage.transform.eulerAngles.z>=144 && boxImage.transform.eulerAngles.z<216)
		{
			currentBoxFaceNumber=1;
		}
		if (boxImage.transform.eulerAngles.z>=216 )
		{
			if (boxImage.transform.eulerAngles.z<288)
			{
				currentBoxFaceNumber=2;
			}	
		}
		if (boxImage.transform.eulerAngles.z>=288 )
		{
			if (boxImage.transform.eulerAngles.z<360)
			{
				currentBoxFaceNumber=3;
			}	
		}
		if (boxImage.transform.eulerAngles.z>=0 )
		{
			if (boxImage.transform.eulerAngles.z<72)
			{
				currentBoxFaceNumber=4;
			}	
		}
		if (boxImage.transform.eulerAngles.z>=72 )
		{
			if (boxImage.transform.eulerAngles.z<144)
			{
				currentBoxFaceNumber=5;
			}	
		}



		//runs the game initialization code
		if (gametime<2f)
		{
			// During the first 2 seconds the box is held at 180 degrees and face 1, with ball
			// colour 0 and a kinematic ball.
			boxImage.transform.rotation=Quaternion.Euler(0, 0, 180);
			ballScriptObject.ballImage.sprite=ballScriptObject.ballColourSprite[0];
			ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic=true;
			readySetGoText.text="Ready";
			angleCount=1;
			targetAngle=180;
			currentBoxFaceNumber=1;
			ballScriptObject.ballColourNumber=0;
		}
		//game code
		else
		{
			// t = 20 × deltaTime, about 0.33 at 60 frames per second, so each frame the box covers
			// about a third of the remaining turn and slows as it nears the target.
			boxImage.transform.rotation=Quaternion.Slerp(boxImage.transform.rotation,Quaternion.Euler(0,0,targetAngle),turnSpeed*Time.deltaTime);
		}


		//displays the ready set go text
		if (gametime>=2 && gametime<=3)
		{
			readySetGoText.text="Steady";
		}
		else if (gametime>=3 && gametime<=4)
		{
			readySetGoText.text="Go";
		}
		else if (gametime>=4 && gametime<=5 && !levelreadyBool)
		{
			// After this frame the countdown text stays empty, since no branch matches once the
			// level is ready or past 5 seconds.
			readySetGoText.text="";
			levelreadyBool=true;
			gamePauseBool=false;
			// The ball is released once, on the first frame from 4 seconds.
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
		// Resets the ball to y 96 and the count to face 1 without touching targetAngle.
		ballImage.transform.localPosition=new Vector3(0,96,0);
		angleCount=1;
		
	}


	//code to rotate the box left
	public void RotateLeftButton()
	{
		previousAngleCount=angleCount;
		// Counts 1..5 map to 180, 252, 324, 36 and 108 degrees, 72 apart. From 5 a left press
		// wraps to 1 and 180.
		angleCount=angleCount+1;
		if (angleCount>5)
		{
			angleCount=1;
		}	
		if (angleCount==1)
		{
			targetAngle=180;
		}
		else if (angleCount==2)
		{
			targetAngle=252;
		}
		else if (angleCount==3)
		{
			targetAngle=324;
		}
		else if (angleCount==4)
		{
			targetAngle=36;
		}
		else if (angleCount==5)
		{
			targetAngle=108;
		}
	}


	//code to rotate the box right 
	public void RotateRightButton()
	{
		previousAngleCount=angleCount;
		// From 1 a right press goes to 0 and wraps to 5, aiming at 108 degrees.
		angleCount=angleCount-1;
		if (angleCount<1)
		{
			angleCount=5;
		}
		if (angleCount>5)
		{
			angleCount=1;
		}
		if (angleCount==1)
		{
			targetAngle=180;
		}
		else if (angleCount==2)
		{
			targetAngle=252;
		}
		else if (angleCount==3)
		{
			targetAngle=324;
		}
		else if (angleCount==4)
		{
			targetAngle=36;
		}
		else if (angleCount==5)
		{
			targetAngle=108;
		}
	}


	//function for when the game ends
	public void GameOverFunction()
	{
		// Stops the ball by making it kinematic, then plays the pause animation named for the
		// LevelSelected preference, from 1 to 6.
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
