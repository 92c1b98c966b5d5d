/*
 * Runs the bank line. pooledInLine is the queue of NPCs and the player, and SpawnerScript reads
 * its count to cap spawning. While a round is active, a randomized countdown serves the person at
 * the front, and the countdown pauses whenever the shared badguyInRange flag is set. Whenever the
 * line's length changes, each member is told its new index. The static flags are reset in Start
 * because static values persist across scene reloads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Handles the teller functionality
//    - Sends away people on time
//    - Shows next help when occupied
//    - Places the sprite on the table for the end of the game
public class TellerScript : MonoBehaviour {
  SpriteRenderer spriteRenderer;
  Animator anim;
  PlayerController player;
  public Sprite normSprite;
  public Sprite helpSprite;
  private float occupiedTimer = 10f;   // Timer thats created between people stepping up to the counter
  private float occupiedTimerRand = 10f;
  public static bool occupied = false;

  public List<GameObject> pooledInLine;
  int currInLineCount;
  public static bool badguyInRange;
  public bool _badguyInRange;

  private bool showingNext;

  void Start () 
  {
    spriteRenderer = GameObject.Find("deskSPRITE").GetComponent<SpriteRenderer>();
    anim = GameObject.Find("HelpImage").GetComponent<Animator>();
    player = GameObject.Find("PLAYER").GetComponent<PlayerController>();

    pooledInLine = new List<GameObject>();

    occupied = false;
    badguyInRange = false;
  }

  void Update()
  {
    // Mirrors the static flag into an instance field, which, unlike a static, shows in the
    // Inspector.
    _badguyInRange = badguyInRange;

    // The desk shows helpSprite only while layer 0 of the HelpImage animator is in NextHelpANIM;
    // comparing against the current sprite avoids reassigning it every frame.
    if (anim.GetCurrentAnimatorStateInfo(0).IsName("NextHelpANIM") && spriteRenderer.sprite != helpSprite)
    {
      spriteRenderer.sprite = helpSprite;
    }
    else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("NextHelpANIM") && spriteRenderer.sprite == helpSprite)
    {
      spriteRenderer.sprite = normSprite;
    }


    if (GameManager.inGame && !GameManager.lost && GameManager.doneTutorial)
    {
      // With a bad guy in range and time remaining, neither branch runs, so service halts until
      // the flag clears.
      if (occupiedTimer > 0f && !badguyInRange)
      {
        occupiedTimer -= Time.deltaTime;
        // The next-customer cue fires once at half a second left: showingNext blocks repeats, and
        // ShowNextCor clears it after 0.6 s, by which time the timer has run out.
        if (!showingNext && occupiedTimer <= 0.5f)
        {
          ShowNext();
          showingNext = true;
        }
      }
      else if (occupiedTimer <= 0f)
      {
        Next();
        MovePeople();
      }

      // Re-indexes the line only when its length has changed since the last pass, moving anyone
      // whose stored position differs from their list index.
      if (currInLineCount != pooledInLine.Count)
      {
        for (int i = 0; i < pooledInLine.Count; i++)
        {
          if (pooledInLine[i].GetComponent<NPCController>() && pooledInLine[i].GetComponent<NPCController>().posInLine != i)
          {
            pooledInLine[i].GetComponent<NPCController>().NewPos(i);
          }
          else if (pooledInLine[i].GetComponent<PlayerController>() && pooledInLine[i].GetComponent<PlayerController>().posInLine != i)
          {
            pooledInLine[i].GetComponent<PlayerController>().MoveUp(i);
          }
        }
        currInLineCount = pooledInLine.Count;
      }
    }
  }
  public void Next()
  {
    // Assumes at least one person is in line, since indexing an empty list throws. The front
    // person is moved off the queue row and given position 50.
    pooledInLine[0].transform.position = new Vector3(pooledInLine[0].transform.position.x, .2f, .4f);
    if (pooledInLine[0].GetComponent<NPCController>())
    {
      pooledInLine[0].GetComponent<NPCController>().posInLine = 50;
    }
    else if (pooledInLine[0].GetComponent<PlayerController>())
    {
      pooledInLine[0].GetComponent<PlayerController>().posInLine = 50;
      // If the player reaches the counter before the cheque is cashed and before losing, this
      // calls the end routine of the GameManager on _SCENE.
      if (!GameManager.chequeCashed && !GameManager.lost)
      {
        GameObject.Find("_SCENE").GetComponent<GameManager>().DoEndShit();
      }
    }
    // Removing by value drops the first match, which is this front element.
    pooledInLine.Remove(pooledInLine[0]);
    player.MovingUpDelay();

    // The next service interval is drawn between 8 and 12 seconds.
    occupiedTimer = Random.Range((occupiedTimerRand - 2), (occupiedTimerRand + 2));

    HideCheck();
  }
  public void MovePeople()
  {
    StartCoroutine(MovePeopleCor());
  }
  IEnumerator MovePeopleCor()
  {
    // Runs the same re-indexing as Update after a 0.05 s delay, then records the count so that
    // Update does not repeat it.
    yield return new WaitForSeconds(0.05f);

    for (int i = 0; i < pooledInLine.Count; i++)
    {
      if (pooledInLine[i].GetComponent<NPCController>() && pooledInLine[i].GetComponent<NPCController>().posInLine != i)
      {
        pooledInLine[i].GetComponent<NPCController>().NewPos(i);
      }
      else if (pooledInLine[i].GetComponent<PlayerController>() && pooledInLine[i].GetComponent<PlayerController>().posInLine != i)
      {
        pooledInLine[i].GetComponent<PlayerController>().MoveUp(i);
      }
    }
    currInLineCount = pooledInLine.Count;
  }
  void ShowNext()
  {
    StartCoroutine(ShowNextCor());
  }
  IEnumerator ShowNextCor()
  {
    GameObject.Find("NextImage").GetComponent<Animator>().SetTrigger("PlayAnim");
    yield return new WaitForSeconds(0.6f);
    showingNext = false;
  }
  public void PlaceCheck()
  {
    GameObject.Find("CHEQUE").GetComponent<SpriteRenderer>().enabled = true;
  }
  void HideCheck()
  {
    GameObject.Find("CHEQUE").GetComponent<SpriteRenderer>().enabled = false;
  }
}
