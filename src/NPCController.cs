/*
 * Moves one person along the x axis according to posInLine. Slot 0 walks to the teller and calls
 * TellerScript.PlaceCheck once; 50 walks off to the left and deactivates; 99 walks in during a
 * round and joins TellerScript.pooledInLine. Any other slot holds the position x = 5 - posInLine /
 * 1.5. An NPC standing directly behind the player creeps forward through moveupTimer while the
 * player moves and registers itself as player.behindNpc. Creeping too far briefly removes the
 * player from the teller's list and adds it back.
 */
using UnityEngine;
using System.Collections;

public class NPCController : MonoBehaviour
{
    Animator anim;
    public bool infront;

    // LINE STUFF
    public int posInLine = 99;
    bool inLine;
    /// <summary>
    /// Target x for the current slot, recomputed every frame from posInLine.
    /// </summary>
    public float linePos;

    // 0 is to look at teller
    // 50 is for continuing
    // 99 is for moving to position
    float speed = 1;

    /// <summary>
    /// Moves from "notdone" to "moveUp" to "done" only while at the front slot.
    /// </summary>
    public string gaveCheck = "notdone";

    PlayerController player;

    /// <summary>
    /// Set when this NPC is one slot behind the player and within 0.05 of its slot x.
    /// </summary>
    public bool behindBlasto;
    /// <summary>
    /// Extra x offset added to linePos while creeping; it grows toward 0.4 and eases back to 0.
    /// </summary>
    public float moveupTimer;
    /// <summary>
    /// 1 while creeping forward, -1 while easing back, 0 when still; it drives the walk animation.
    /// </summary>
    float moving;

    /// <summary>
    /// 0.6 during the "moveUp" step, so the front target becomes 5.6 and then returns to 5.
    /// </summary>
    float checkX;     // to mod the first pos so it gets the check

    // Use this for initialization
    void Start()
    {
        anim = transform.FindChild("personSPRITE").GetComponent<Animator>();
        anim.SetFloat("BlendX", 1);
        anim.SetBool("Idle", true);

        // The float Range includes both ends, so walking speeds vary between 0.9 and 1.1.
        speed = UnityEngine.Random.Range(0.9f, 1.1f);

        player = GameObject.Find("PLAYER").GetComponent<PlayerController>();
    }

    void OnTriggerEnter(Collider info)
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (anim != transform.FindChild("personSPRITE").GetComponent<Animator>())
        {
            anim = transform.FindChild("personSPRITE").GetComponent<Animator>();
            print("fuknwot");
        }

        // HEHEHEHE BLASTER
        if (transform.position.x < linePos + 0.05f && transform.position.x > linePos - 0.05f && posInLine == player.posInLine + 1)
        {
            if (behindBlasto == false)
            {
                behindBlasto = true;
            }

        }

        else
        {
            // Creeping carries the NPC outside the ±0.05 window, so the flag is cleared only when
            // the slot changes, not when it drifts.
            if (posInLine != player.posInLine + 1 && behindBlasto)
            {
                behindBlasto = false;
            }

        }

        if (behindBlasto)
        {
            if (player.moveNum != 0)
            {
                // At 0.06 per second it takes about 6.7 seconds of player movement to reach 0.4.
                // AddBlastoDelay then clears behindBlasto before its first yield, so it starts
                // only once per crossing.
                if (moveupTimer < 0.4f)
                {
                    moveupTimer += 0.06f * Time.deltaTime;
                }

                else
                {
                    StartCoroutine(AddBlastoDelay());
                }

                moving = 1;
            }

            else
            {
                if (moveupTimer > 0)
                {
                    // Eases back at 0.3 per second, so a full 0.4 offset returns in about 1.3
                    // seconds.
                    moveupTimer -= 0.3f * Time.deltaTime;
                    moving = -1;
                }

                else if (moveupTimer < 0)
                {
                    moveupTimer = 0;
                    moving = 0;
                }
            }

            // BLASTO HEHE
            if (player.behindNpc != null)
            {
                // Only the NPC behind the player claims player.behindNpc.
                if (player.behindNpc.gameObject != gameObject)
                {
                    player.behindNpc = this.gameObject.GetComponent<NPCController>();
                }
            }

            // stop just in case
            else if (player.behindNpc == null)
            {
                player.behindNpc = this.gameObject.GetComponent<NPCController>();
            }

        }


        // the earlier stuff
        else{

            if (behindBlasto == false && moving != 0)
            {
                moving = 0;
            }

        }


            // When the NPC is not behind the player, any leftover offset drains more slowly, at
            // 0.2 per second.
            if (behindBlasto == false && moveupTimer > 0)
                {
                    moveupTimer -= 0.2f * Time.deltaTime;
                }
                else if (behindBlasto == false && moveupTimer < 0)
                {
                    moveupTimer = 0;
                }

                // REMOVE THE THING
                if (behindBlasto == false && player.behindNpc != null)
                {
                    // The player's reference is released only if it still points at this NPC.
                    if (player.behindNpc.gameObject == gameObject)
                    {
                        player.behindNpc = null;
                    }
                }

        // WAAAWAWAWAWAWAWAW /// **** this  is how you find your position in line
        if (posInLine != 50 && posInLine != 99)
        {
            // / 1.5f divides as float: slot 1 gives about 4.33 and slot 3 gives 3.
            linePos = 5 - posInLine / 1.5f;
        }

        else if (posInLine == 50)
        {
            linePos = -10f;
        }

        // Move up in line to btny
        if (posInLine == 0)
        {
            // The front slot aims for 5 + checkX with a ±0.1 dead zone, walking right or left as
            // needed.
            if (transform.position.x < 5f + checkX - .1f)  // cuz they dont start in the same spot
            {
                transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;

                if (anim.GetFloat("BlendX") < 0)        // Going left
                {
                    anim.SetFloat("BlendX", 1);
                }

                if (anim.GetBool("Idle"))
                {
                    anim.SetBool("Idle", false);
                }

            }

            else if (transform.position.x > 5f + checkX + .1f)
            {
                transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;

                if (anim.GetFloat("BlendX") > 0)
                {
                    anim.SetFloat("BlendX", -1);
                }

                if (anim.GetBool("Idle"))
                {
                    anim.SetBool("Idle", false);
                }
            }

            else
            {
                if (anim.GetFloat("BlendX") < 0)        // Going left
                {
                    anim.SetFloat("BlendX", 1);
                }

                if (!anim.GetBool("Idle"))
                {
                    anim.SetBool("Idle", true);
                }
            }

            // The first frame at the front raises the target to 5.6. Once x reaches 5.4, the
            // cheque is placed a single time and the target drops back to 5, so the person steps
            // back.
            if (gaveCheck == "notdone")
            {
                gaveCheck = "moveUp";
                checkX = 0.6f;
            }

            else if (gaveCheck == "moveUp")
            {
                if (transform.position.x >= 5f + checkX - .2f)
                {
                    gaveCheck = "done";
                    checkX = 0;
                    GameObject.Find("TELLER").GetComponent<TellerScript>().PlaceCheck();
                }
            }

            else
            {
                checkX = 0;
            }
        }

        // Move off screen when all good
        else if (posInLine == 50)
        {
            // Walks left only until x -10, then drops out of the line and deactivates.
            if (transform.position.x > -10f)     // stop like this so they dont get deleted
            {
                transform.position += new Vector3(-speed, 0, 0) * Time.deltaTime;

                if (anim.GetFloat("BlendX") > 0)
                {
                    anim.SetFloat("BlendX", -1);
                }

                if (anim.GetBool("Idle"))
                {
                    anim.SetBool("Idle", false);
                }
            }

            else if (transform.position.x <= -10f)
            {
                inLine = false;
                gameObject.SetActive(false);
            }

        }

        // Instantiate in and move to back of queue
        else if (posInLine == 99 && GameManager.inGame)
        {
            // Newcomers walk in only while a round runs.
            transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;

            if (anim.GetFloat("BlendX") < 0)        // Going left
            {
                anim.SetFloat("BlendX", 1);
            }

            if (anim.GetBool("Idle"))
            {
                anim.SetBool("Idle", false);
            }

            // Example: with 5 already in the list the join point is 3 - 5/1.5 ≈ -0.33. The inLine
            // flag keeps this from adding the same object twice.
            float maxPosInLineOne = 3f - GameObject.Find("TELLER").GetComponent<TellerScript>().pooledInLine.Count / 1.5f;

            if (inLine == false)
            {
                if (transform.position.x > maxPosInLineOne)
                {
                    GameObject.Find("TELLER").GetComponent<TellerScript>().pooledInLine.Add(this.gameObject);
                    GameObject.Find("TELLER").GetComponent<TellerScript>().MovePeople();
                    inLine = true;
                }
            }

            // A newcomer still at 99 by x 4.5 is switched to 50 and walks off.
            if (transform.position.x > 4.5f)
            {
                posInLine = 50;
            }

          
        }

        // NPC POSITIONS IN LINE

        // First make sure its not another special position
        else if (posInLine != 98 && posInLine != 99 && posInLine != 50)
        {
            // The walk animation follows creeping, or else whether the NPC is short of its target.
            // When easing back it faces left, and otherwise it stands idle.
            if (moving == 1 || (behindBlasto == true && transform.position.x < linePos + moveupTimer - 0.02f || behindBlasto == false && transform.position.x < linePos - 0.1f))
            {
                anim.SetFloat("BlendX", 1);
                anim.SetBool("Idle", false);
            }

            else if (moving == -1)
            {
                anim.SetFloat("BlendX", -1);
                anim.SetBool("Idle", false);
            }

            else if (moving == 0 || moving == 1)
            {
                anim.SetFloat("BlendX", 1);
                anim.SetBool("Idle", true);
            }

            // MOVE THE LITTLE BOY
            if (transform.position.x < linePos + moveupTimer - 0.02f)
            {
                // Approaches linePos plus the creep offset at 0.6 times speed, with a ±0.02 dead
                // zone.
                transform.position += new Vector3(speed * .6f, 0, 0) * Time.deltaTime;
            }

            else if (transform.position.x > linePos + moveupTimer + 0.02f)
            {
                transform.position -= new Vector3(speed * .6f, 0, 0) * Time.deltaTime;
            }

        }

    }

    public void NewPos(int newPos)
    {
        StartCoroutine(NewPosCor(newPos));
    }

    /// <summary>
    /// newPos / 4 is integer division, so slots 0 to 3 wait 0.1 to 0.4 seconds and slot 5 waits 1.1
    /// to 1.4 seconds; people farther back change slot later.
    /// </summary>
    IEnumerator NewPosCor(int newPos)
    {
        float randWait = UnityEngine.Random.Range(newPos / 4 + .1f, newPos / 4 + .4f);

        yield return new WaitForSeconds(randWait);

        posInLine = newPos;
        yield return new WaitForSeconds(2 - randWait);

    }


    /// <summary>
    /// Takes the player out of the teller's list and adds it back 0.1 seconds later, which places
    /// it at the end of the list. behindBlasto is cleared at once, so the creep offset starts
    /// draining.
    /// </summary>
    IEnumerator AddBlastoDelay()
    {
        TellerScript teller = GameObject.Find("TELLER").GetComponent<TellerScript>();

        teller.pooledInLine.Remove(player.gameObject);

        behindBlasto = false;

        yield return new WaitForSeconds(0.1f);

        teller.pooledInLine.Add(player.gameObject);
        
    }
}
