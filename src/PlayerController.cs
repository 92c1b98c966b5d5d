/*
 * Drives the player in a bank queue, moving them left and right by taps or keys, stepping them in
 * and out of line on the y axis, and driving the sprite's animator from the result. Each Update
 * frame runs only while GameManager reports a game in progress and the static canMove is set. It
 * turns tap input into a decaying momentum (moveAmount), adds a steering term toward the target
 * slot x (autoMove), and moves the transform by their clamped sum. Other objects feed it through
 * posInLine, MoveUp, MovingUpDelay, Punched, hitDelay and behindNpc. It calls the teller once,
 * when the player reaches the front.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance and other scripts share one flag; Start sets it back to false.
	/// </summary>
	public static bool dead;
	/// <summary>
	/// Static gate checked at the top of Update; while false no movement, input, animation or
	/// indicator update runs.
	/// </summary>
	public static bool canMove;
	public bool _canMove;

    /// <summary>
    /// Static, so the value lives beyond a single scene; Start sets it to 500 again.
    /// </summary>
    public static float punchPower = 500.0f; // when player hits npc, when npc hits player, change this

	private Animator anim;
	private AudioSource audioSource;
	public bool startDelay = true;

	public float leftTimer;
	public float rightTimer;
	public float move;
	/// <summary>
	/// Direction sign for the animator, -0.5 or 0.5, later scaled by isMoving.
	/// </summary>
	private float blendX = 0.5f;
	public string hand = "right";
	public bool punchL;
	public bool punchR;
	/// <summary>
	/// Starts at 4; each Punch call adds one until it reaches 8.
	/// </summary>
	public int inaRow = 4;

	/// <summary>
	/// True for 0.05 s after Punched; while true, left and right taps are ignored.
	/// </summary>
	public bool landedPunch;

	/// <summary>
	/// Slot index in the queue; Update treats 50 and 99 as special values rather than slots.
	/// </summary>
	public float posInLine; // 0 is right in front of teller 
	/// <summary>
	/// Target x for the current slot, computed from posInLine each frame.
	/// </summary>
	public float linePos;
    /// <summary>
    /// Either 1 (still) or 2 (moving), used as a multiplier for the BlendX animator value and as a
    /// state test in line wriggling.
    /// </summary>
    public float isMoving = 1;

    public float wriggleInTimer;
    /// <summary>
    /// While true, and when no tap momentum is left, a moving player behind the front is not pushed
    /// down out of line.
    /// </summary>
    private bool movingUpDelay;

    /// <summary>
    /// Steering speed toward linePos: at most 2 units per second either way.
    /// </summary>
    public float autoMove;
    /// <summary>
    /// Momentum from taps: each tap adds or removes 2, and it decays toward zero by 2 per second.
    /// </summary>
    public float moveAmount;
    /// <summary>
    /// Final horizontal speed for this frame, autoMove plus moveAmount clamped to the range -4 to
    /// 4.
    /// </summary>
    public float moveNum;
    /// <summary>
    /// Set to 0.4 on each tap and counted down; the punch colliders stay on only while it is above
    /// 0.3.
    /// </summary>
    public float justTappedTimer;
    public float xVel;
    /// <summary>
    /// While positive, BlendX is not updated and this value counts down instead.
    /// </summary>
    public float hitDelay;

    private float indicatorScale = 0.5f;
    private Image indicator;
    /// <summary>
    /// When set, drives the on-screen indicator from that NPC's moveupTimer.
    /// </summary>
    public NPCController behindNpc;

    /// <summary>
    /// Makes the PlaceCheck call to the teller happen once per player object.
    /// </summary>
    private bool placedCheque;
    private TellerScript teller;

    /// <summary>
    /// True when posInLine is the last index of the teller's pooledInLine list.
    /// </summary>
    private bool lastInLine = true;

	// Use this for initialization
	void Start () {
	    // Looks up child and scene objects by their exact names; a renamed object makes these
	    // lookups fail.
	    anim = transform.FindChild("playerSPRITE").GetComponent<Animator>();
		audioSource = GameObject.Find("PLAYER").GetComponent<AudioSource>();
        indicator = GameObject.Find("IndicatorImage").GetComponent<Image>();
		teller = GameObject.Find("TELLER").GetComponent<TellerScript>();

		dead = false;

        // Set again here because a static field keeps the value from an earlier run of the scene.
        punchPower = 500.0f;
	}
	
    /// <summary>
    /// Running into either desk stops tap momentum at once; the steering term autoMove is left
    /// unchanged.
    /// </summary>
    void OnTriggerEnter(Collider info) {
        if (info.gameObject.name == "DeskL") {
            moveAmount = 0.0f;
        }
        if (info.gameObject.name == "DeskR") {
            moveAmount = 0.0f;
        }
    }

	// Update is called once per frame
	void Update ()
	{
		// Copies the static flag onto this instance each frame.
		_canMove = canMove;
        // Gates all per-frame work, including the pause keys below.
        if (GameManager.inGame && GameManager.lost == false && canMove) {
        
            // Maps slot to target x: slot 0 gives 5, slot 3 gives 5 - 3/1.5 = 3. Slot 50 sends the
            // target to -10, and slot 99 leaves linePos as it was.
            if (posInLine != 50 && posInLine != 99) {
                linePos = 5 - posInLine/1.5f;
            } else if (posInLine == 50) {
                linePos = -10;
            }

            // Press Left 
            if (Input.GetButtonDown("Left") || (Input.GetMouseButtonDown(0) && Input.mousePosition.x < Screen.width/2)) {
                // Left taps are ignored once the cheque is cashed and during the 0.05 s after
                // being punched.
                if (GameManager.chequeCashed == false && landedPunch == false) {
                    // mousePosition.y counts from the bottom, so this is a tap below the top fifth
                    // of the screen while paused; it unpauses instead of moving.
                    if (Input.mousePosition.y < Screen.height * 0.8f && GameManager.gamePaused == true) {
                        GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
                    } else {
                        // From 0 a tap gives -2, then -4; at -3 or lower the value is set to -4.
                        // From -2.5 it gives -4.5, and moveNum later caps the speed at 4.
                        if (moveAmount > -3.0f) {
                            moveAmount -= 2.0f;
                        } else {
                            moveAmount = -4.0f;
                        }

                        // Opens the 0.1 s window in which the left punch collider stays enabled
                        // (until the timer drops below 0.3).
                        justTappedTimer = 0.4f;

                        // Only the collider on the tapped side is enabled, so a tap hits on one
                        // side at a time.
                        transform.FindChild("punch_LEFT").GetComponent<BoxCollider>().enabled = true;
                        transform.FindChild("punch_RIGHT").GetComponent<BoxCollider>().enabled = false;

                        // Tutorial tap counter: from 4 it goes 3, 2, 0, taking two at once when it
                        // is at 2 or 1.
                        if (GameManager.doneTutorial == false && GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsL > 2) {
                            GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsL -= 1;
                        } else if (GameManager.doneTutorial == false && GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsL > 0) {
                            GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsL -= 2;
                        }

                        if (Input.mousePosition.y < Screen.height * 0.8f && GameManager.gamePaused == true) {
                            GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
                        }
                    }
                }
            }

            // Press Right
            if (Input.GetButtonDown("Right") && GameManager.chequeCashed == false && landedPunch == false) {
                // Keyboard Right while paused only unpauses, with no screen-position check.
                if (GameManager.gamePaused == true) {
                    GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
                } else {
                    // Mirror of the left clamp: 0 gives 2, then 4; at 3 or more the value is set
                    // to 4.
                    if (moveAmount < 3.0f) {
                        moveAmount += 2.0f;
                    } else {
                        moveAmount = 4.0f;
                    }

                    justTappedTimer = 0.4f;
                    
                    transform.FindChild("punch_RIGHT").GetComponent<BoxCollider>().enabled = true;
                    transform.FindChild("punch_LEFT").GetComponent<BoxCollider>().enabled = false;

                    if (GameManager.doneTutorial == false && GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR > 2) {
                        GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR -= 1;
                    } else if (GameManager.doneTutorial == false && GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR > 0) {
                        GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR -= 2;
                    }
                }
            } else if (Input.GetMouseButtonDown(0)) { // Mouse press left
                // Right-half clicks are handled here, and only when the keyboard Right branch
                // above did not run this frame.
                if (Input.mousePosition.x > Screen.width/2) { // Mouse on right of screen
                    if (GameManager.chequeCashed == false && landedPunch == false) {
                        Ray ray;
                        // Casts from the main camera so that taps on objects whose name contains
                        // "Button" do not move the player.
                        ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit)) {
                            if (hit.transform.name.Contains("Button") == false) {
                                if (Input.mousePosition.y < Screen.height * 0.8f && GameManager.gamePaused == true) {
                                    GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
                                } else {
                                    Move();
                                }
                            }
                        } else if (Input.mousePosition.y < Screen.height * 0.8f && GameManager.gamePaused == true) {
                            // With no raycast hit, a tap in the top fifth of the screen neither
                            // unpauses nor moves.
                            GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
                        } else if (Input.mousePosition.y < Screen.height * 0.8f) {
                            Move();
                        }
                    }
                }
            }

            // Repeats the keyboard Right branch for mouse and touch taps.
            void Move()
            {
                // Move is a local function, so the calls above can use it even though it is
                // declared later in Update.
                if (moveAmount < 3.0f)
                {
                    moveAmount += 2.0f;
                }
                else
                {
                    moveAmount = 4.0f;
                }

                justTappedTimer = 0.4f;

                transform.FindChild("punch_RIGHT").GetComponent<BoxCollider>().enabled = true;
                transform.FindChild("punch_LEFT").GetComponent<BoxCollider>().enabled = false;

                if (GameManager.doneTutorial == false && GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR > 2)
                {
                    GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR -= 1;
                }
                else if (GameManager.doneTutorial == false && GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR > 0)
                {
                    GameObject.Find("_SCENE").GetComponent<TutorialScript>().tapsR -= 2;
                }

                if (Input.mousePosition.y < Screen.height * 0.8f && GameManager.gamePaused == true)
                {
                    GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
                }
            }


            // The timer can end slightly below zero; it is only read in comparisons with 0 and
            // 0.3.
            if (justTappedTimer > 0) {justTappedTimer -= Time.deltaTime;}

            // A tap sets the timer to 0.4, so each punch collider stays enabled for about 0.1 s of
            // frame time.
            if (justTappedTimer < 0.3f) {
                if (transform.FindChild("punch_RIGHT").GetComponent<BoxCollider>().enabled == true) {
                    transform.FindChild("punch_RIGHT").GetComponent<BoxCollider>().enabled = false;
                }
                if (transform.FindChild("punch_LEFT").GetComponent<BoxCollider>().enabled == true) {
                    transform.FindChild("punch_LEFT").GetComponent<BoxCollider>().enabled = false;
                }
            }


            // Steers at 2 units/s when more than 1 unit from linePos, and proportionally closer
            // in: 0.5 left of target gives autoMove 1.0. When x equals linePos exactly, autoMove
            // keeps its previous value.
            if (transform.position.x != linePos) {
                if (linePos - transform.position.x > 1) {
                    autoMove = 2.0f;
                } else if (linePos - transform.position.x < -1) {
                    autoMove = -2.0f;
                } else {
                    autoMove = 2 * (linePos - transform.position.x);
                }
            }

            // Momentum decays by 2 per second and snaps to zero within 0.05: a tap of 2 dies out
            // after about one second.
            if (moveAmount > 0.05f) {
                moveAmount -= 2.0f * Time.deltaTime;
            } else if (moveAmount < -0.05f) {
                moveAmount += 2.0f * Time.deltaTime;
            } else {
                moveAmount = 0.0f;
            }

            // Tiny steering is zeroed so that the isMoving test below does not flicker.
            if (autoMove < 0.05f && autoMove > -0.05f) {
                autoMove = 0.0f;
            } else if ((moveAmount > 0.0f && autoMove < 0.0f) || (moveAmount < 0.0f && autoMove > 0.0f)) {
                // When a tap works against the steering, autoMove is replaced by 1 -
                // justTappedTimer: 0.6 just after a tap, rising toward 1 as the timer runs out.
                if (justTappedTimer > 0) {
                    autoMove = 1.0f - justTappedTimer;
                }
            }

            // Caps speed at 4: autoMove 2 plus moveAmount 4 gives moveNum 4, not 6.
            if (autoMove + moveAmount > 4) {
                moveNum = 4f;
            } else if (autoMove + moveAmount < -4) {
                moveNum = -4f;
            } else {
                moveNum = (autoMove + moveAmount);
            }
            transform.position += new Vector3(moveNum, 0, 0) * Time.deltaTime;

            // Speeds within ±0.1 count as standing still.
            if (moveNum < -0.1f || moveNum > 0.1f) {
                isMoving = 2f;
            } else {
                isMoving = 1f;
            }

            // Zero speed counts as facing right.
            if (moveNum < 0.0f) {
                blendX = -0.5f;
            } else if (moveNum >= 0.0f) {
                blendX = 0.5f;
            }

            // BlendX is one of -1, -0.5, 0.5 or 1, combining direction and moving state.
            if (hitDelay <= 0) {
                anim.SetFloat("BlendX", blendX * isMoving);
            } else {
                hitDelay -= Time.deltaTime;
            }

            // Keeps the Talking animator flag equal to whether the player's AudioSource is
            // playing.
            if (audioSource.isPlaying == true && anim.GetBool("Talking") == false) {
                anim.SetBool("Talking", true);
            }

            if (audioSource.isPlaying == false && anim.GetBool("Talking") == true) {
                anim.SetBool("Talking", false);
            }


            // Line wriggling


            if (posInLine == teller.pooledInLine.Count -1) {
                // The last index of pooledInLine marks the back of the queue; any other slot uses
                // the wriggling rules below.
                lastInLine = true;
            } else {
                lastInLine = false;
            }

            // The y axis is the in-line depth: y = 0 is in the queue, and stepping out lowers y
            // toward -0.1 at 0.2 units per second.
            if (!lastInLine) {
                // At the front slot, standing right of the target: climb back toward y = 0, and
                // start GetIn once within 0.2 of linePos.
                if (posInLine == 0 && transform.position.x > linePos && transform.position.y < 0) {
                    if (transform.position.y < 0f) {transform.position += new Vector3(0, 0.2f, 0) * Time.deltaTime;}
                    if (anim.GetBool("GetIn") == false) {
                        if (Mathf.Abs(linePos - transform.position.x) < 0.2f) {
                            anim.SetBool("GetIn", true);
                        }
                    }
                    print("0");
                } else if (isMoving == 1f && transform.position.y < 0) {
				    // Standing still out of line in any slot drifts the player back up into the
				    // queue.
				    if (transform.position.y < 0f) {transform.position += new Vector3(0, 0.2f, 0) * Time.deltaTime;}
                    if (anim.GetBool("GetIn") == false) {
                        if (Mathf.Abs(linePos - transform.position.x) < 0.2f) {
                            anim.SetBool("GetIn", true);
                        }
                    }
                    print("1");
                } else if (isMoving == 2f && posInLine == 0 && transform.position.x < linePos && transform.position.y > -0.1f) {
                    // At the front slot and moving left of the target: step down out of line.
                    transform.position -= new Vector3(0, 0.2f, 0) * Time.deltaTime;
                    if (anim.GetBool("GetIn") == true) {
                        anim.SetBool("GetIn", false);
                    }
                    print("2");
                } else if (isMoving == 1f && transform.position.y >= 0.0f) {
				    // Standing in line: GetIn is cleared so the animation is not replayed.
				    if (anim.GetBool("GetIn") == true) {
					    anim.SetBool("GetIn", false);
				    }
                    print("3");
                }

                // Moving in a slot behind the front pushes the player down out of line, unless
                // already within 0.1 of linePos.
                if (isMoving == 2f && transform.position.y > -0.1f && posInLine != 0) {
                    // While MovingUpDelay is active and no tap momentum remains, the player stays
                    // at the current depth.
                    if (moveAmount == 0.0f && movingUpDelay == true) {
                        // do nothing
                    } else if (transform.position.x < linePos - 0.1f || transform.position.x > linePos + 0.1f) {
                        transform.position -= new Vector3(0, 0.2f, 0) * Time.deltaTime;
                    }
                    if (anim.GetBool("GetIn") == true) {
                        anim.SetBool("GetIn", false);
                    }
                }
            } else {

                // At the back of the line, being left of the target raises the player into line,
                // and being right of it lowers them.
                if (transform.position.x < linePos && transform.position.y < 0f) {
                    transform.position += new Vector3(0, 0.2f, 0) * Time.deltaTime;
				    if (anim.GetBool("GetIn") == true) {
					    anim.SetBool("GetIn", false);
				    }
                } else if (transform.position.x > linePos && transform.position.y > -0.1f) {
                    transform.position -= new Vector3(0, 0.2f, 0) * Time.deltaTime;
                    if (anim.GetBool("GetIn") == true) {
                        anim.SetBool("GetIn", false);
                    }
                } else {
                    if (anim.GetBool("GetIn") == true) {
                        anim.SetBool("GetIn", false);
                    }
                }

            }

            // Pause
            if (GameManager.gamePaused == true) {
                // While paused, either direction key unpauses; the P and Escape keys below toggle
                // pause at any time in game.
                if (Input.GetButtonDown("Left") || Input.GetButtonDown("Right")) {
                    GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
                }
            }
            // Runs on the same frame as the branch above, so a direction key and P pressed
            // together call HitPauseButton twice.
            if (Input.GetKeyDown("p") || Input.GetKeyDown(KeyCode.Escape)) {
                GameObject.Find("_SCENE").GetComponent<GameManager>().HitPauseButton();
            }


            // Place cheque when reach teller
            if (placedCheque == false && posInLine == 0)
            {
                // Set before the call, so the teller is told only once even though posInLine stays
                // 0 over many frames.
                placedCheque = true;
                GameObject.Find("TELLER").GetComponent<TellerScript>().PlaceCheck();
            }


            // Indicator
            if (behindNpc != null) {
                // The indicator's x follows the target slot at ten times its value: linePos 3 puts
                // it at 30.
                if (indicator.GetComponent<RectTransform>().anchoredPosition.x != linePos *10 ) {
                    indicator.GetComponent<RectTransform>().anchoredPosition = new Vector2(linePos * 10, indicator.GetComponent<RectTransform>().anchoredPosition.y);
                }

                // Height shrinks as the NPC behind counts up: moveupTimer 0.25 gives 0.15, and
                // timers past 0.4 clamp to 0.
                indicatorScale = 0.4f - behindNpc.moveupTimer;
                if (indicatorScale < 0) {indicatorScale = 0;}
                indicator.GetComponent<RectTransform>().localScale = new Vector2(indicator.GetComponent<RectTransform>().localScale.x, indicatorScale);
                // Below half height the bar turns red (0.15 is red), otherwise yellow.
                if (indicatorScale < 0.2) {
                    indicator.color = new Color32(255,0,0,220);
                } else {
                    indicator.color = new Color32(255,255,0,220);
                }

                // Exactly 0.4 (moveupTimer 0) hides the bar; any other height shows it.
                if (indicatorScale != 0.4f && indicator.enabled == false) {
                    indicator.enabled = true;
                }
                if (indicatorScale == 0.4f && indicator.enabled == true) {
                    indicator.enabled = false;
                }
                
            } else if (indicator.enabled == true) {
                indicator.enabled = false;
            }


            }
	}

	/// <summary>
	/// Enables the collider for the given side, raises inaRow to at most 8, then after 0.1 s clears
	/// both flags and both colliders. A string other than "left" or "right" only does the clearing.
	/// </summary>
	IEnumerator Punch(string direction) //Duration 0.1s
	{
		if(direction == "left"){
            punchL = true;
            transform.FindChild("punch_LEFT").GetComponent<BoxCollider>().enabled = true;
			// Caps the counter at 8: from 7 it goes to 8, and at 8 it stays.
			if(inaRow < 8){
				inaRow += 1;
			}
		}

		else if(direction == "right"){
            punchR = true;
            transform.FindChild("punch_RIGHT").GetComponent<BoxCollider>().enabled = true;
			if(inaRow < 8){
				inaRow += 1;
			}
		}
			// Clears both sides, so two overlapping Punch runs end together when the first one
			// finishes.
			yield return new WaitForSeconds(0.1f);
            punchL = false;
            punchR = false;
            transform.FindChild("punch_LEFT").GetComponent<BoxCollider>().enabled = false;
        	transform.FindChild("punch_RIGHT").GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// A second hit during the 0.05 s window resets the timers but does not start another
	/// coroutine.
	/// </summary>
	public void Punched () {
		leftTimer = 0.0f;
		rightTimer = 0.0f;
		if (landedPunch == false) {
			StartCoroutine(PunchedCor ());
		}
	}

	/// <summary>
	/// The 0.05 s in which landedPunch is true blocks tap input in Update.
	/// </summary>
	IEnumerator PunchedCor () {
		landedPunch = true;
		yield return new WaitForSeconds(0.05f);
        landedPunch = false;
	}

    /// <summary>
    /// Plays the "moveup" sound and sets the flag for 1.5 s; Update reads the flag when deciding
    /// whether to push the player out of line.
    /// </summary>
    public void MovingUpDelay () {
        movingUpDelay = true;
        GetComponent<AudioScript>().PlaySound("moveup");
        StartCoroutine(MovingUpDelayCor());
    }

    /// <summary>
    /// Each call starts its own timer; the first one to finish clears the flag.
    /// </summary>
    IEnumerator MovingUpDelayCor () {
        yield return new WaitForSeconds(1.5f);
        movingUpDelay = false;
    }

	/// <summary>
	/// Starts the delayed slot change; posInLine only changes after the random wait.
	/// </summary>
	public void MoveUp(int newPos) {
		StartCoroutine(MoveUpCor(newPos));
	}

	IEnumerator MoveUpCor (int newPos) {
        // newPos/4 is integer division: slot 2 waits 0.1–0.4 s, slot 5 waits 1.1–1.4 s.
        float randWait = Random.Range(((newPos/4)+0.1f), ((newPos/4)+0.4f));
		yield return new WaitForSeconds(randWait);
		posInLine = newPos;
        // Pads the coroutine to about 2 s in total when the first wait was 2 s or less; nothing
        // runs after it.
        if (randWait <= 2.0f) {
            yield return new WaitForSeconds(2.0f - randWait);
        } else {
            yield return new WaitForSeconds(0.0f);
        }
	}

    /// <summary>
    /// Plays "goback", takes the player out of the teller's list, and adds them back at the end
    /// after 0.1 s.
    /// </summary>
    IEnumerator LostSpot () {
        GetComponent<AudioScript>().PlaySound("goback");
        // Removing and re-adding moves this object to the last index of pooledInLine, which makes
        // Update see it as last in line.
        GameObject.Find("TELLER").GetComponent<TellerScript>().pooledInLine.Remove(this.gameObject);
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("TELLER").GetComponent<TellerScript>().pooledInLine.Add(this.gameObject);
    }
}
