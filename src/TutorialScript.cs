/*
 * Runs a staged tutorial as a state machine keyed on tutNum, which Update advances once per frame.
 * The stages are: wait for tapsL and tapsR to reach zero, hold a position near player.linePos,
 * track followBadguy, then return to the line. Start caches the tutorial images and texts by scene
 * object name and sets their first visibility from GameManager flags. Finishing a stage can spawn
 * NPCs, call the teller or show the pause panel. RetryTutorial resets the counters and boxes so
 * Update starts again at stage 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour
{  
	private PlayerController player;

	/// <summary>
	/// Stage 0 turns each count into its box alpha at 0.25 per count, so 4 gives full opacity and 0
	/// makes the box invisible.
	/// </summary>
	public int tapsL = 4, tapsR = 4;
	/// <summary>
	/// Stage 1 lowers this by 0.5 per second, so a value of 1 takes about two seconds to run out.
	/// The line box alpha follows it.
	/// </summary>
	public float inLineTimer = 1f;
	/// <summary>
	/// Holds values 0 to 4 and is only compared against whole numbers.
	/// </summary>
	private float tutNum = 0;

	private Image boxL, boxR, boxLine;
	private Text boxLtext, boxRtext, boxLineText;

	public BadguyController followBadguy;

	void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{
		// A missing named object makes Find return null, and the GetComponent call then throws.
		player = GameObject.Find("PLAYER").GetComponent<PlayerController>();

		boxL = GameObject.Find("BoxL").GetComponent<Image>();
		boxLtext = GameObject.Find("TextL").GetComponent<Text>();
		boxR = GameObject.Find("BoxR").GetComponent<Image>();
		boxRtext = GameObject.Find("TextR").GetComponent<Text>();
		boxLine = GameObject.Find("BoxLine").GetComponent<Image>();
		boxLineText = GameObject.Find("TextLine").GetComponent<Text>();

		// Any saved money counts as a finished tutorial, so a returning player skips it.
		if (GameManager.totalMoney > 0)
		{
			GameManager.doneTutorial = true;
		}

		if (GameManager.doneTutorial == false)
		{
			GameObject.Find("TutorialButton").GetComponent<Button>().interactable = false;
			GameObject.Find("TutorialButtonText").GetComponent<Text>().enabled = false;

			boxL.enabled = true;
			boxLtext.enabled = true;
			boxR.enabled = true;
			boxRtext.enabled = true;
			boxLine.enabled = false;
			boxLineText.enabled = false;
		}
		else
		{
			GameObject.Find("TutorialButton").GetComponent<Button>().interactable = true;
			GameObject.Find("TutorialButtonText").GetComponent<Text>().enabled = true;

			boxL.enabled = false;
			boxLtext.enabled = false;
			boxR.enabled = false;
			boxRtext.enabled = false;
			boxLine.enabled = false;
			boxLineText.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if (tutNum == 0)
		{
			// Text shares the box colour so both fade together; for example, tapsL of 2 gives
			// alpha 0.5.
			if (boxL.color.a != 0.25f * tapsL)
			{
				Color original = boxL.color;
				original.a = 0.25f * tapsL;
				boxL.color = original;
				boxLtext.color = original;
			}

			if (boxR.color.a != 0.25f * tapsR)
			{
				Color original = boxR.color;
				original.a = 0.25f * tapsR;
				boxR.color = original;
				boxRtext.color = original;
			}

			// Checking boxLine.enabled keeps this transition from running more than once.
			if (tapsL == 0 && tapsR == 0 && boxLine.enabled == false)
			{
				boxL.enabled = false;
				boxLtext.enabled = false;
				boxR.enabled = false;
				boxRtext.enabled = false;

				boxLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(player.linePos, 0);
				boxLine.enabled = true;
				boxLineText.enabled = true;
				tutNum = 1;

				GetComponent<SpawnerScript>().SpawnNPC();
			}		
		}

		if (tutNum == 1)
		{
			// A band of 0.1 on either side of linePos counts as being in line.
			if (player.transform.position.x < player.linePos + 0.1f &&
				player.transform.position.x > player.linePos - 0.1f)
			{
				if (inLineTimer > 0)
				{
					inLineTimer -= 0.5f * Time.deltaTime;
				}
				else if (inLineTimer <= 0)
				{
					boxLine.enabled = false;
					boxLineText.enabled = false;
					tutNum = 2;
					inLineTimer = 1f;
					GameObject.Find("TELLER").GetComponent<TellerScript>().Next();
					GameObject.Find("TELLER").GetComponent<TellerScript>().MovePeople();
					GetComponent<SpawnerScript>().SpawnFirstBadguy();
				}

				boxLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(player.linePos, 0);
				Color original = boxLine.color;
				original.a = inLineTimer;
				boxLine.color = original;
				boxLineText.color = original;

				if (boxLineText.text != "STAY IN LINE")
				{
					boxLineText.text = "STAY IN LINE";
				}
			}
			else
			{
				// Leaving the band refills the timer, so the hold has to be unbroken.
				inLineTimer = 1f;

				boxLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(player.linePos, 0);
				if (boxLine.color.a != inLineTimer)
				{
					Color original = boxLine.color;
					original.a = inLineTimer;
					boxLine.color = original;
					boxLineText.color = original;
				}

				if (boxLineText.text != "GET IN LINE")
				{
					boxLineText.text = "GET IN LINE";
				}
			}
		}

		// The stage waits until followBadguy is assigned.
		if (tutNum == 2 && followBadguy != null)
		{
			// On its first frame, this stage shows the prompt at full opacity with new text.
			if (boxLine.enabled == false)
			{
				Color original = boxLine.color;
				original.a = 1;
				boxLine.color = original;
				boxLineText.color = original;

				boxLineText.text = "STOP THE ROBBER";

				boxLine.enabled = true;
				boxLineText.enabled = true;
			}		

			// Shows only the box on followBadguy's side of the player. If both x values are equal,
			// neither branch changes the boxes.
			if (followBadguy.transform.position.x > player.transform.position.x)
			{
				Color original = boxR.color;
				original.a = 0.75f;
				boxR.color = original;
				boxRtext.color = original;

				boxR.enabled = true;
				boxRtext.enabled = true;
				boxL.enabled = false;
				boxLtext.enabled = false;
			}

			if (followBadguy.transform.position.x < player.transform.position.x)
			{
				Color original = boxL.color;
				original.a = 0.75f;
				boxL.color = original;
				boxLtext.color = original;

				boxL.enabled = true;
				boxLtext.enabled = true;
				boxR.enabled = false;
				boxRtext.enabled = false;
			}

			boxLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(followBadguy.transform.position.x, 0);
			// This stage never lowers inLineTimer itself, so the line box stays at the alpha the
			// timer holds.
			if (boxLine.color.a != inLineTimer)
			{
				Color original = boxLine.color;
				original.a = inLineTimer;
				boxLine.color = original;
				boxLineText.color = original;
			}

			// Once the timer drops below 1, both side boxes are hidden.
			if (inLineTimer < 1f)
			{
				if (boxL.enabled == true || boxR.enabled == true)
				{
					boxL.enabled = false;
					boxLtext.enabled = false;
					boxR.enabled = false;
					boxRtext.enabled = false;
				}
			}

			// A timer at zero ends the stage and sends the prompt back to the player's line.
			if (inLineTimer <= 0f)
			{
				boxLineText.text = "GET IN LINE";

				boxLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(player.linePos, 0);
				Color original = boxLine.color;
				original.a = 1;
				boxLine.color = original;
				boxLineText.color = original;

				tutNum = 3;
			}
		}

		if (tutNum == 3)
		{
			boxLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(player.linePos, 0);
		}

		if (tutNum == 3)
		{
			// Uses the same 0.1 band as stage 1 but with no hold time, so one frame in the band
			// finishes the tutorial.
			if (player.transform.position.x < player.linePos + 0.1f &&
				player.transform.position.x > player.linePos - 0.1f)
			{
				tutNum = 4;
				GameManager.doneTutorial = true;
				GameObject.Find("TutorialButton").GetComponent<Button>().interactable = true;
				boxLine.enabled = false;
				boxLineText.enabled = false;

				GameObject.Find("BoxPause").GetComponent<Animator>().SetTrigger("Show");
			}	
		}
	}

	/// <summary>
	/// Uses the references cached in Start, so it must not run before Start.
	/// </summary>
	public void RetryTutorial()
	{
		boxL.enabled = true;
		boxLtext.enabled = true;
		boxR.enabled = true;
		boxRtext.enabled = true;
		boxLine.enabled = false;
		boxLineText.enabled = false;

		tutNum = 0;
		tapsL = 4;
		tapsR = 4;
		inLineTimer = 1f;
	}
}
