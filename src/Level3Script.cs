/*
 * Runs one round of a rotating-box level with a six-sided box. Each frame it shows the score,
 * raises ball gravity and push force at every tenth point, and saves the last and best scores. It
 * also works out which box face is up from the box's actual rotation and plays a timed
 * Ready/Steady/Go intro before releasing the ball. The rotate methods only move angleCount and
 * targetAngle; Update then turns the box toward targetAngle a little each frame, so
 * currentBoxFaceNumber catches up with angleCount once the turn settles. Start and game over
 * arrive as startGameBool and gameOverBool, which Update consumes and clears.
 */
using UnityEngine;
using UnityEngine.UI;


public class Level3Script : MonoBehaviour
{
    public Animator anim;

    public Text readySetGoText;

    /// <summary>
    /// Seconds accumulated by Update; the reset and intro stages are chosen from it, and this class
    /// never sets it back to zero.
    /// </summary>
    public float gametime;

    public Image ballImage;
    public Image boxImage;

    /// <summary>
    /// Step index from 1 to 6 chosen by the rotate methods; step n maps to targetAngle (n - 1) *
    /// 60, so step 4 gives 180.
    /// </summary>
    public int angleCount;

    public int previousAngleCount;

    public SceenTransitionScript screenTransitionScript;

    public bool startGameBool;

    public bool levelreadyBool;

    public bool gamePauseBool;

    public Text scoreBoardText;

    /// <summary>
    /// Z angle in degrees that the box is turned toward; this class only sets it to 0, 60, 120,
    /// 180, 240 or 300.
    /// </summary>
    public float targetAngle;

    public float turnSpeed;

    /// <summary>
    /// Face from 1 to 6, derived each frame from the box's real rotation, so during a turn it can
    /// lag behind angleCount.
    /// </summary>
    public int currentBoxFaceNumber;

    public bool gameOverBool;

    public bool game;

    public int score;

    public Level3BallScript ballScriptObject;

    // Start is called before the first frame update
    void Start()
    {
        // Start sets turnSpeed to 20, replacing any value set on the component, and begins at step
        // 1 with a score of zero.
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

        // Difficulty changes only on frames where score equals an exact multiple of 10 up to 120,
        // and the last setting stays in between. A score that jumps past a multiple, say from 9 to
        // 11, skips that step, and above 120 gravity 4 and force 900 hold. While score is 0, the
        // base values are re-applied every frame.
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



        // Both scores are written every frame. GetInt returns 0 for a missing key, so the first
        // positive score becomes the stored best.
        PlayerPrefs.SetInt("Level3LastPlayedScore", score);
        if (score > PlayerPrefs.GetInt("Level3HighSccore"))
        {
            PlayerPrefs.SetInt("Level3HighSccore", score);
        }

        if (boxImage.transform.eulerAngles.z == 0 )
        {
            currentBoxFaceNumber = 1;
        }

        // Unity reports eulerAngles.z from 0 up to 360, so each face owns a 60-degree band centred
        // on its target angle. Face 1 is the band that wraps past 360: below 30 or from 330. For
        // example, z = 200 falls in 150 to 210 and gives face 4.
        if (boxImage.transform.eulerAngles.z >= -30)
        {
            if (boxImage.transform.eulerAngles.z < 30 || boxImage.transform.eulerAngles.z >= 330)
            {
                currentBoxFaceNumber = 1;
            }

        }

        if (boxImage.transform.eulerAngles.z >= 30)
        {
            if (boxImage.transform.eulerAngles.z < 90)
            {
                currentBoxFaceNumber = 2;
            }

        }
        if (boxImage.transform.eulerAngles.z >= 90)
        {
            if (boxImage.transform.eulerAngles.z < 150)
            {
                currentBoxFaceNumber = 3;
            }
        }

        if (boxImage.transform.eulerAngles.z >= 150)
        {
            if (boxImage.transform.eulerAngles.z < 210)
            {
                currentBoxFaceNumber = 4;
            }
        }

        if (boxImage.transform.eulerAngles.z >= 210)
        {
            if (boxImage.transform.eulerAngles.z < 270)
            {
                currentBoxFaceNumber = 5;
            }
        }

        if (boxImage.transform.eulerAngles.z >= 270)
        {
            if (boxImage.transform.eulerAngles.z < 330)
            {
                currentBoxFaceNumber = 6;
            }
        }


        // For the first 2 seconds, the box, ball sprite, colour and step are forced back to their
        // start state every frame, and the ball is held kinematic. Rotate calls made in that time
        // therefore have no lasting effect.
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
            // Slerp clamps its factor at 1. With turnSpeed 20 at 60 fps the factor is about 0.33,
            // so each frame closes a third of the remaining angle; below 20 fps the box snaps
            // straight to the target. Slerp takes the shorter arc, so wrapping from 300 to 0 turns
            // 60 degrees rather than 300.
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
            // This branch runs once, on the first frame from 4 seconds, so a game over before 5
            // seconds stays. After that these flags keep their last values.
            levelreadyBool = true;
            gamePauseBool = false;
            ballScriptObject.ballImage.transform.GetComponent<Rigidbody2D>().isKinematic = false;
        }

        // Neither flag is set true in this class; each one set causes a single call on the next
        // frame and is then cleared.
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
        // Puts the ball back at local (0, 96, 0) and resets the step index, while targetAngle
        // keeps its current value.
        ballImage.transform.localPosition = new Vector3(0, 96, 0);

        angleCount = 1;
    }

    public void RotateLeftButton()
    {
        previousAngleCount = angleCount;

        // Steps forward through 1 to 6 with wrap, so 6 goes to 1, then picks the matching target
        // angle.
        angleCount++;
        if (angleCount > 6)
        {
            angleCount = 1;
        }

        if (angleCount == 1)
        {
            targetAngle = 0;
        }
        else if (angleCount == 2)
        {
            targetAngle = 60;
        }
        else if (angleCount == 3)
        {
            targetAngle = 120;
        }
        else if (angleCount == 4)
        {
            targetAngle = 180;
        }
        else if (angleCount == 5)
        {
            targetAngle = 240;
        }
        else if (angleCount == 6)
        {
            targetAngle = 300;
        }
    }

    public void RotateRightButton()
    {
        previousAngleCount = angleCount;

        // Steps backward with wrap, so 1 goes to 6. The upper check catches a value above 6 set
        // from outside: 8 becomes 7 and then 1.
        angleCount--;
        if (angleCount < 1)
        {
            angleCount = 6;
        }

        if (angleCount > 6)
        {
            angleCount = 1;
        }

        if (angleCount == 1)
        {
            targetAngle = 0;
        }
        else if (angleCount == 2)
        {
            targetAngle = 60;
        }
        else if (angleCount == 3)
        {
            targetAngle = 120;
        }
        else if (angleCount == 4)
        {
            targetAngle = 180;
        }
        else if (angleCount == 5)
        {
            targetAngle = 240;
        }
        else if (angleCount == 6)
        {
            targetAngle = 300;
        }

    }


    public void GameOverFunction()
    {
        // Freezes the ball, then plays the pause animation for the number stored under
        // LevelSelected rather than a fixed level; a value outside 1 to 6 plays none.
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
