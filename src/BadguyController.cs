using UnityEngine;
using System.Collections;

/// <summary>
/// A pooled robber comes down from the roof or in through a window, walks right to the teller and
/// takes punches. If it stays at the counter for 5 s it steals the money and the round is lost.
/// Spawned resets its state each time the pool reuses it.
/// </summary>
public class BadguyController : MonoBehaviour {

	private PlayerController player;

	private AudioSource audioSource;

	private AudioClip breakIn1;
	private AudioClip breakIn2;
	private AudioClip breakIn3;
	private AudioClip breakIn4;

	private AudioClip roof1;
	private AudioClip rope1;
	private AudioClip putDaMoney;

	private AudioClip landing;

	public Animator anim;
	public bool dead = false;
	public bool hitGround = false;

	/// <summary>
	/// These starting values are overwritten in Spawned on every reuse.
	/// </summary>
	private float speed = 1.4f;
	private int health = 2;
	private float fallSpeed = 2f;
	private float fallDelay = 0.6f;
	private float landDelay = 0.2f;

	private bool stolenMoney = false;
	private float inRangeTimer = 0f;
	private bool inRange = false;

	public bool tutBadguy = false;

	void Awake() {
		audioSource = GetComponent<AudioSource>();

		breakIn1 = (AudioClip)Resources.Load("Audio/GOODTRAX/robber break in1");
		breakIn2 = (AudioClip)Resources.Load("Audio/GOODTRAX/robber break in2");
		breakIn3 = (AudioClip)Resources.Load("Audio/GOODTRAX/robber break in3");
		breakIn4 = (AudioClip)Resources.Load("Audio/GOODTRAX/robber break in4");

		roof1 = (AudioClip)Resources.Load("Audio/GOODTRAX/roofrobbers");
		rope1 = (AudioClip)Resources.Load("Audio/GOODTRAX/roof_niggahs_rope_slidez");
		putDaMoney = (AudioClip)Resources.Load("Audio/GOODTRAX/Robber1");

		landing = (AudioClip)Resources.Load("Audio/GOODTRAX/roof_niggahs_landing");
        }

        void Start () {
		player = GameObject.Find("PLAYER").GetComponent<PlayerController>();
		anim = transform.FindChild("badguySPRITE").GetComponent<Animator>();
	}

	void OnTriggerStay(Collider info) {
		//if player collides with punch collider
		if (info.gameObject.name.Contains("punch")) {
			if (!dead) {
				if (info.gameObject.name == "punch_LEFT") {
					//pushes back badguy
					GetComponent<Rigidbody>().AddRelativeForce(-transform.right * PlayerController.punchPower);
					//animates player's punch
					player.transform.FindChild("playerSPRITE").GetComponent<Animator>().SetFloat("BlendX", -1f);
					// Switching player.hand makes the punch animation alternate between Attack1
					// and Attack2. If hand holds any other value, no attack animation plays.
					if (player.hand == "right") {
						player.transform.FindChild("playerSPRITE").GetComponent<Animator>().SetTrigger("Attack1");
						player.hand = "left";
					} else if (player.hand == "left") {
						player.transform.FindChild("playerSPRITE").GetComponent<Animator>().SetTrigger("Attack2");
						player.hand = "right";
					}
					//animates and plays sound of badguy hit
					anim.SetTrigger("HitL");
				} else if (info.gameObject.name == "punch_RIGHT") {
					//pushes back badguy
					GetComponent<Rigidbody>().AddRelativeForce(transform.right * (PlayerController.punchPower / 2f));
					//animates player's punch
					player.transform.FindChild("playerSPRITE").GetComponent<Animator>().SetFloat("BlendX", 1f);
					if (player.hand == "right") {
						player.transform.FindChild("playerSPRITE").GetComponent<Animator>().SetTrigger("Attack1");
						player.hand = "left";
					} else if (player.hand == "left") {
						player.transform.FindChild("playerSPRITE").GetComponent<Animator>().SetTrigger("Attack2");
						player.hand = "right";
					}
					//animates and plays sound of badguy hit
					anim.SetTrigger("HitR");
				}

				if (tutBadguy) {
					// In the tutorial, each hit takes 0.5 off the tutorial's inLineTimer.
					GameObject.Find("_SCENE").GetComponent<TutorialScript>().inLineTimer -= 0.5f;
				} 

				//reduce badguy health
				health--;
				//turn off badguy's colliders (to avoid triggering colliders many times)
				info.gameObject.GetComponent<BoxCollider>().enabled = false;
				//stops player movement and timer to add more
				player.moveAmount = 0f;
				player.hitDelay = 0.1f;
				//call functions to spawn particle
				SpawnHitParticle();
				//add money to potentialmoney currency - to be added to totalmoney in the piggybank when round finishes
				int random = Random.Range(2, 5);
				// random is 2..4, so the reward grows with difficulty. For example, random 3 at
				// difficulty 2 adds 3 + 3*2 = 9.
				GameObject.Find("_SCENE").GetComponent<GameManager>().potentialMoney += random + (random * GameManager.difficulty);

				//PLAYER AUDIO
				player.GetComponent<AudioScript>().PlaySound("attack");
				//SFX
				player.GetComponent<AudioScript>().PlaySound("punch");
				//robber audio stops
				audioSource.Stop();
			}
		}
	}

	void SpawnHitParticle() {
		//call game object from pool
		GameObject hit = PoolScript.current.GetPooledHits();
		GameObject dollar = PoolScript.current.GetPooledDollars();
		//don't spawn if too many (actual won't spawn if not enough particles shown in inspector)
		if (hit == null || dollar == null) {
			return;
		}
		//position and turn on particle
		hit.transform.position = new Vector3(transform.position.x, 0.4f, transform.position.z);
		hit.SetActive(true);
		hit.GetComponent<HitParticleScript>().TurnOff();

		dollar.transform.position = new Vector3(transform.position.x, 0.4f, transform.position.z);
		dollar.SetActive(true);
		dollar.GetComponent<HitParticleScript>().TurnOff();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.inGame) {
			//1 if stole money - move left and play animation of stealing money (end game)
			if (stolenMoney) {
				// After the theft the robber runs left at twice its speed and is switched off at x
				// <= -10.
				if (transform.position.x > -10f) {
					transform.position -= new Vector3(speed * 2 * Time.deltaTime, 0f, 0f);
				} else if (transform.position.x <= -10f) {
					gameObject.SetActive(false);
				}
				if (anim.GetBool("Idle")) {
					anim.SetBool("Idle", false);
				}
			//2 else, if badguy not hit ground
			} else if (transform.position.y > -0.2f) {
				//2 if badguy above building
				if (transform.position.y > 3f) {
					//makes badguy climb not fall
					if (anim.GetBool("Fall")) {
						anim.SetBool("Fall", false);
					}
					//slows climb speed
					if (fallSpeed > 0.5f) {
						fallSpeed -= 1 * Time.deltaTime;
					}
					//moves down
					transform.position+= new Vector3(0f, -fallSpeed * Time.deltaTime, 0f);
				//2 if not above building but still above floor
				} else if (fallDelay > 0f) {
					//let the badguy pretend to climb
					fallDelay -= 1 * Time.deltaTime;
				} else {
					//badguy can now fall down, once delay has elapsed
					if(!anim.GetBool("Fall")) {
						anim.SetBool("Fall", true);
					}
					transform.position+= new Vector3(0f, -speed * 4 * Time.deltaTime, 0f);
				}
			//1 else if badguy has hit ground (stops falling)
			} else if (transform.position.x < 5f) {
				//badguys not falling, walking to teller
				if (anim.GetBool("Fall")) {
					anim.SetBool("Fall", false);
				}
				//wait before moving on ground
				if (landDelay > 0f) {
					landDelay -= 1f * Time.deltaTime;
				} else {
					transform.position += new Vector3(speed * Time.deltaTime, 0f, 0f);
				}
				//runs once after hitting floor
				if (!hitGround) {
					//spawn particle for landing
					SpawnLandParticle();
					//badguy no longer idle / finished climbing now running to teller
					anim.SetBool("Idle", false);
					//done running once so dont start again
					hitGround = true;
				}
			} 
			//if player not dead and badguy not already close to teller
			if (!PlayerController.dead && !dead) {
				//if badguy close to teller, and not in range already
				if (transform.position.x >= 4.5f && !TellerScript.badguyInRange) {
					TellerScript.badguyInRange = true;
					inRange = true;
					//badguy audio FOUND SOMEWHERE TO PUT MONEY
					audioSource.clip = putDaMoney;
					audioSource.Play ();
				//else badguy close to teller and already within close range
				} else if (transform.position.x >= 4.5f && TellerScript.badguyInRange) {
					//start teller protectus timer
					inRangeTimer += Time.deltaTime;
					//launch HELP image
					if (!GameObject.Find("HelpImage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("NextHelpANIM")) {
						GameObject.Find("HelpImage").GetComponent<Animator>().SetBool("Help", true);
					}
					//badguy idles
					if (!anim.GetBool("Idle")) {
						anim.SetBool("Idle", true);
					}
					//if taking too long, lose game and game over, take the money and run
					if (inRangeTimer >= 5f && !stolenMoney && !GameManager.chequeCashed && !GameManager.lost) {
						stolenMoney = true;
						anim.SetBool("Idle", false);
						anim.SetBool("Bag", true);
						GameObject.Find("_SCENE").GetComponent<GameManager>().LoseGame();
					}
				}
			}
			//if badguy health gone
			if (!dead && health <= 0) {
				// dead is set before the coroutine starts so that Dead runs only once.
				dead = true;
				if (inRange) TellerScript.badguyInRange = false;
				StartCoroutine(Dead());
			}
		}
	}

	/// <summary>
	/// Plays the death animation for 1 s, then switches the robber off so the pool can reuse it.
	/// </summary>
	IEnumerator Dead() {
		anim.SetBool("Dead", true);
		GameObject.Find("HelpImage").GetComponent<Animator>().SetBool ("Help", false);
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
	}

	void SpawnLandParticle() {
		//call game object from pool
		GameObject land = PoolScript.current.GetPooledLands();
		//don't spawn if too many (actual won't spawn if not enough particles shown in inspector)
		if (land == null) {
			return;
		}
		//position and turn on particle
		land.transform.position = new Vector3(transform.position.x, -1f, transform.position.z);
		land.SetActive(true);
		land.GetComponent<HitParticleScript>().TurnOff();

		//badguy landing audio
		audioSource.clip = landing;
		audioSource.Play ();
	}

	//function called from ObjectSpawner when badguy spawned
	public void Spawned() {
		//set up variables
		anim = transform.FindChild("badguySPRITE").GetComponent<Animator>();
		anim.SetBool("Dead", false);

		health = 2;
		fallSpeed = 2f;
		landDelay = 0.2f;
		inRangeTimer = 0f;
		inRange = false;
		stolenMoney = false;
		anim.SetBool("Bag", false);
		// The fall pause is 0.4 to 0.6 s and the walking speed is 1.8 to 2.8 units/s, so robbers
		// fall out of step with each other.
		fallDelay = Random.Range(0.4f, 0.6f);
		dead = false;
//resets speed
		speed = Random.Range (1.8f, 2.8f);

		//BADGUY PRAISE and CURSE AUDIO PART 1
		int random = Random.Range(0,4);
		if (random == 0) {
			audioSource.clip = breakIn1;
		} else if (random == 1) {
			audioSource.clip = breakIn2;
		} else if (random == 2) {
			audioSource.clip = breakIn3;
		} else if (random == 3) {
			audioSource.clip = breakIn4;
		}
		//play
		audioSource.Play ();

		//if spawned at ground floor (window smash)
		if (transform.position.y < 1f) {
			//stops badguy idling
			anim.SetBool("Idle", false);
			//skips climbing
			anim.Play("BadguyIdleANIM");
			//has landed
			hitGround = true;
			//spawn relevant particle
			SpawnParticles("glass");
		} else {
			//spawn relevant particle
			SpawnParticles("roof");
			//requires climbing
			anim.SetBool("Idle", true);
			//do climbing animation
			anim.Play ("BadguyClimbANIM");
			//hasnt landed yet
			hitGround = false;
			StartCoroutine(RopeDelay());
		}
	}

	void SpawnParticles(string particles) {
		if (particles == "glass") {
			//call game object from pool
			GameObject glass = PoolScript.current.GetPooledGlass();
			//don't spawn if too many (actual won't spawn if not enough particles shown in inspector)
			if (glass == null) {
				return;
			}
			//turn on particle
			glass.SetActive(true);
			glass.GetComponent<HitParticleScript>().TurnOff();
		} else if (particles == "roof") {
			//call game object from pool
			GameObject roof = PoolScript.current.GetPooledRoof();
			//don't spawn if too many (actual won't spawn if not enough particles shown in inspector)
			if (roof == null) {
				return;
			}
			//position and turn on particle
			roof.transform.position = new Vector3(transform.position.x, roof.transform.position.y, roof.transform.position.z);
			roof.SetActive(true);
			roof.GetComponent<HitParticleScript>().TurnOff();
		}
	}

	IEnumerator RopeDelay() {
		//BADGUY CLIMBING AUDIO
		audioSource.clip = roof1;
		audioSource.Play ();

		yield return new WaitForSeconds(0.4f);
		//BADGUY CLIMBING CONTINUE AUDIO
		audioSource.clip = rope1;
		audioSource.Play ();

	}
}
