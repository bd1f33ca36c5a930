/*
 * Runs one round of a rotating-box level whose box has seven faces, one every 360 / 7, about 51.4
 * degrees. Update shows the score, raises ball gravity and push force at every tenth point, saves
 * the last and best scores, derives the upward face from the box's real rotation and plays a timed
 * intro before releasing the ball. RotateLeftButton and RotateRightButton only change angleCount
 * and targetAngle, and Update eases the box toward that angle each frame. Start and game over are
 * signalled through startGameBool and gameOverBool, which Update handles once and clears.
 */
using UnityEngine;
using UnityEngine.UI;


public class Level4Script : MonoBehaviour
{
    public Animator anim;

    public Text readySetGoText;

    /// <summary>
    /// Seconds accumulated by Update; it drives the reset and intro stages and is not reset
    /// anywhere in this class.
    /// </summary>
    public float gametime;

    public Image ballImage;
    public Image boxImage;

    /// <summary>
    /// Step index from 1 to 7 chosen by the rotate methods; step n maps to roughly (n - 1) * 51.4
    /// degrees, so step 5 gives 205.6.
    /// </summary>
    public int angleCount;

    /// <summary>
    /// Holds angleCount from just before the latest rotate call; nothing in this class reads it.
    /// </summary>
    public int previousAngleCount;

    public SceenTransitionScript screenTransitionScript;

    public bool startGameBool;

    public bool levelreadyBool;

    public bool gamePauseBool;

    public Text scoreBoardText;

    public float targetAngle;

    public float turnSpeed;

    /// <summary>
    /// Face from 1 to 7 taken from the box's actual angle, so while the box is still turning it may
    /// differ from angleCount.
    /// </summary>
    public int currentBoxFaceNumber;

    public bool gameOverBool;

    public bool game;

    public int score;

    public Level4BallScript ballScriptObject;

    // Start is called before the first frame update
    void Start()
    {
        // Start sets turnSpeed to 20, overriding any inspector value, and begins at step 1 with
        // zero score.
        readySetGoText.text = "Ready";

        angleCount = 1;
        previousAngleCount = 1;
        turnSpeed = 20;

        score = 0;
    }


    // Update is called once per frame
    void Update()
    {

        scoreBoardText.text = "Score: " + score.ToString();

        gametime += Time.deltaTime;

        // Each setting applies only on frames where score is exactly 0 or a multiple of 10 up to
        // 120, and persists until the next match. A score that jumps over a multiple misses that
        // step, and past 120 the gravity stays at 4 and force at 900.
        if (score == 0)
        {
            ballScriptObject.ballBody.gravityScale = 1;
            ballScriptObject.forceValue = 400;
        }

        if (score == 10)
        {
            ballScriptObject.ballBody.gravityScale = 1.25f;
            ballScriptObject.forceValue = 550;
        }

        if (score == 20)
        {
            ballScriptObject.ballBody.gravityScale = 1.5f;
            ballScriptObject.forceValue = 600;
        }

        if (score == 30)
        {
            ballScriptObject.ballBody.gravityScale = 1.75f;
            ballScriptObject.forceValue = 625;
        }

        if (score == 40)
        {
            ballScriptObject.ballBody.gravityScale = 2;
            ballScriptObject.forceValue = 650;
        }

        if (score == 50)
        {
            ballScriptObject.ballBody.gravityScale = 2.25f;
            ballScriptObject.forceValue = 675;
        }

        if (score == 60)
        {
            ballScriptObject.ballBody.gravityScale = 2.5f;
            ballScriptObject.forceValue = 700;
        }


        if (score == 70)
        {
            ballScriptObject.ballBody.gravityScale = 2.75f;
            ballScriptObject.forceValue = 725;
        }


        if (score == 80)
        {
            ballScriptObject.ballBody.gravityScale = 3f;
            ballScriptObject.forceValue = 750;
        }

        if (score == 90)
        {
            ballScriptObject.ballBody.gravityScale = 3.25f;
            ballScriptObject.forceValue = 800;
        }


        if (score == 100)
        {
            ballScriptObject.ballBody.gravityScale = 3.5f;
            ballScriptObject.forceValue = 850;
        }


        if (score == 110)
        {
            ballScriptObject.ballBody.gravityScale = 3.75f;
            ballScriptObject.forceValue = 875;
        }

        if (score == 120)
        {
            ballScriptObject.ballBody.gravityScale = 4f;
            ballScriptObject.forceValue = 900;
        }




        // Scores are saved every frame. GetInt yields 0 for a key not yet stored, so any positive
        // score beats an empty record.
        PlayerPrefs.SetInt("Level4LastPlayedScore", score);
        if (score > PlayerPrefs.GetInt("Level4HighSccore"))
        {
            PlayerPrefs.SetInt("Level4HighSccore", score);
        }

        if (boxImage.transform.eulerAngles.z == 0)
        {
            currentBoxFaceNumber = 1;
        }

        // eulerAngles.z runs from 0 up to 360, and each face owns a band of about 51.4 degrees,
        // reaching 25.7 either side of its target. Face 1 wraps around: below 25.7 or from 334.1.
        // For example, z = 205.6 lies in 180 to 231.3 and gives face 5.
        if (boxImage.transform.eulerAngles.z >= -25.7f)
        {
            if (boxImage.transform.eulerAngles.z < 25.7f || boxImage.transform.eulerAngles.z >= 334.1f)
            {
                currentBoxFaceNumber = 1;
            }

        }
        if (boxImage.transform.eulerAngles.z >= 25.7f)
        {
            if (boxImage.transform.eulerAngles.z < 77.1f)
            {
                currentBoxFaceNumber = 2;
            }

        }
        if (boxImage.transform.eulerAngles.z >= 77.1f)
        {
            if (boxImage.transform.eulerAngles.z < 128.5f)
            {
                currentBoxFaceNumber = 3;
            }
        }

        if (boxImage.transform.eulerAngles.z >= 128.5f)
        {
            if (boxImage.transform.eulerAngles.z < 180)
            {
                currentBoxFaceNumber = 4;
            }
        }

        if (boxImage.transform.eulerAngles.z >= 180)
        {
            if (boxImage.transform.eulerAngles.z < 231.3f)
            {
                currentBoxFaceNumber = 5;
            }
        }

        if (boxImage.transform.eulerAngles.z >= 231.3f)
        {
            if (boxImage.transform.eulerAngles.z < 282.7f)
            {
                currentBoxFaceNumber = 6;
            }
        }

        if (boxImage.transform.eulerAngles.z >= 282.7f)
        {
            if (boxImage.transform.eulerAngles.z < 334.1f)
            {
                currentBoxFaceNumber = 7;
            }
        }


        // Before 2 seconds, the box is forced to 0 and the ball is reset to sprite and colour 0
        // and held kinematic on every frame, so rotate calls in that window are undone.
        if (gametime < 2)
        {
            // Reset Box and Ball
            boxImage.transform.rotation = Quaternion.Euler(0, 0, 0);

            ballScriptObject.ballImage.sprite = ballScriptObject.ballColourSprite[0];
            ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic = true;
            readySetGoText.text = "Ready";
            angleCount = 1;
            targetAngle = 0;
            currentBoxFaceNumber = 1;
            ballScriptObject.ballColourNumber = 0;
        }
        else
        {
            // Slerp clamps its factor at 1. At 60 fps, 20 times deltaTime is about 0.33, so a
            // third of the remaining turn is covered per frame, and under 20 fps the box jumps to
            // the target. It takes the shorter arc, so stepping from 308.4 to 0 turns about 51.6
            // degrees forward, not 308.4 back.
            boxImage.transform.rotation = Quaternion.Slerp(boxImage.transform.rotation, Quaternion.Euler(0, 0, targetAngle), turnSpeed * Time.deltaTime);
        }



        // For Intro Behaviour
        if (gametime >= 2 && gametime <= 3)
        {
            readySetGoText.text = "Steady";
        }
        else if (gametime >= 3 && gametime <= 4)
        {
            readySetGoText.text = "Go";
        }
        else if (gametime >= 4 && gametime <= 5 && !levelreadyBool)
        {
            readySetGoText.text = "";
            // Runs once, on the first frame from 4 seconds, so a game over before 5 seconds stays.
            // After that these flags keep their last values.
            levelreadyBool = true;
            gamePauseBool = false;
            ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic = false;
        }

        // These flags are only cleared in this class; each true value triggers exactly one call on
        // the following frame.
        if (startGameBool == true)
        {
            GameStartFunction();
            startGameBool = false;
        }

        if (gameOverBool == true)
        {
            GameOverFunction();
            gameOverBool = false;
        }
    }

    public void GameStartFunction()
    {
        // Returns the ball to local (0, 96, 0) and resets the step to 1 without changing
        // targetAngle.
        ballImage.transform.localPosition = new Vector3(0, 96, 0);

        angleCount = 1;
    }

    public void RotateLeftButton()
    {
        previousAngleCount = angleCount;

        // Advances the step with wrap from 7 to 1, then selects the target angle of that step.
        angleCount++;
        if (angleCount > 7)
        {
            angleCount = 1;
        }

        if (angleCount == 1)
        {
            targetAngle = 0;
        }
        else if (angleCount == 2)
        {
            targetAngle = 51.4f;
        }
        else if (angleCount == 3)
        {
            targetAngle = 102.8f;
        }
        else if (angleCount == 4)
        {
            targetAngle = 154.2f;
        }
        else if (angleCount == 5)
        {
            targetAngle = 205.6f;
        }
        else if (angleCount == 6)
        {
            targetAngle = 257f;
        }
        else if (angleCount == 7)
        {
            targetAngle = 308.4f;
        }
    }

    public void RotateRightButton()
    {
        previousAngleCount = angleCount;

        // Moves the step back with wrap from 1 to 7. The second check pulls a value above 7 set
        // from outside back to 1: 9 becomes 8 and then 1.
        angleCount--;
        if (angleCount < 1)
        {
            angleCount = 7;
        }

        if (angleCount > 7)
        {
            angleCount = 1;
        }

        if (angleCount == 1)
        {
            targetAngle = 0;
        }
        else if (angleCount == 2)
        {
            targetAngle = 51.4f;
        }
        else if (angleCount == 3)
        {
            targetAngle = 102.8f;
        }
        else if (angleCount == 4)
        {
            targetAngle = 154.2f;
        }
        else if (angleCount == 5)
        {
            targetAngle = 205.6f;
        }
        else if (angleCount == 6)
        {
            targetAngle = 257f;
        }
        else if (angleCount == 7)
        {
            targetAngle = 308.4f;
        }

    }

    public void GameOverFunction()
    {
        // Stops the ball's physics, then plays the pause animation chosen by the stored
        // LevelSelected value, not by this level's own number; a value other than 1 to 6 plays
        // nothing.
        ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic = true;


        if (PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            anim.Play("Level1PauseAnimation");
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 2)
        {
            anim.Play("Level2PauseAnimation");
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 3)
        {
            anim.Play("Level3PauseAnimation");
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 4)
        {
            anim.Play("Level4PauseAnimation");
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            anim.Play("Level5PauseAnimation");
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 6)
        {
            anim.Play("Level6PauseAnimation");
        }
    }

}
