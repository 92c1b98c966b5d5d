/*
 * Drives spawning while a round is in play, the player has not lost and the tutorial is done. Two
 * independent timers count up by frame time. When a timer passes its randomized interval, it
 * resets and picks a new interval. Then, if spawning is allowed and the player is alive, it takes
 * NPCs or bad guys from PoolScript's pools and activates them. Bad guys come in gangs whose size
 * is capped by GameManager.difficulty, released a fraction of a second apart by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SpawnerScript : MonoBehaviour {
  Transform spawnPosition1;
  public int NPCsSpawned;
  public int badguysSpawned;
  private float badguySpawnTimer;
  private float NPCSpawnTimer;
  public bool canSpawn;
  private float badguySpawnTime = 6f;
  private float badguySpawnTimeRand = 6f;
  private float NPCSpawnTime = 10f;
  private float NPCSpawnTimeRand = 10f;
  private int badguyGangSize = 1;

  public Transform lastNPCSpawned;

  void Start () 
  {
	
	}
	
	void Update () 
  {
    if (GameManager.inGame && !GameManager.lost && GameManager.doneTutorial)
    {
      // Spawn NPCs
      {
        if (NPCSpawnTimer < NPCSpawnTimeRand)   // Check timer
        {
          NPCSpawnTimer += Time.deltaTime;
        }
        else  // Reset timer and spawn NPC
        {
          NPCSpawnTimer = 0;
          // The new interval is drawn between 8 and 12 seconds around the 10-second base.
          NPCSpawnTimeRand = Random.Range((NPCSpawnTime - 2f), (NPCSpawnTime + 2f));

          // An NPC spawns only while the teller's line holds fewer than nine people; the timer is
          // reset even when the spawn is skipped.
          if (canSpawn && !PlayerController.dead && GameObject.Find("TELLER").GetComponent<TellerScript>().pooledInLine.Count < 9)
          {
            SpawnNPC();
          }
        }
      }


      if (badguySpawnTimer < badguySpawnTimeRand)           // Check timer
      {
        badguySpawnTimer += Time.deltaTime;
      }
      else  // Reset timer and spawn badguy
      {
        badguySpawnTimer = 0;

        badguySpawnTimeRand = Random.Range((badguySpawnTime - 2f), (badguySpawnTime + 2f));

        if (canSpawn && !PlayerController.dead)
        {
          // The gang size used here was rolled at the previous spawn, so the first wave is a
          // single bad guy.
          StartCoroutine(SpawnBadguys(badguyGangSize));
          // Integer Random.Range excludes its maximum, so the next gang has 1 to 8 members.
          badguyGangSize = Random.Range(1, 9);
        }
      }
    }

	}

  public void SpawnNPC()
  {
    GameObject pooledNPC = PoolScript.current.GetPooledNPC();

    //return if no object is available, you can omit/alter this condition if you don't want it
    if (pooledNPC == null || !canSpawn)
    {
      return;
    }
    pooledNPC.transform.position = new Vector3(-7f, 0f, 0.2f);
    // Forces a positive x scale, so a pooled NPC that was flipped during an earlier use starts
    // unflipped.
    pooledNPC.transform.localScale = new Vector3(Mathf.Abs(pooledNPC.transform.localScale.x), pooledNPC.transform.localScale.y, pooledNPC.transform.localScale.z);
    pooledNPC.SetActive(true);
    // Resets the line position and cheque status left over from the NPC's previous use.
    pooledNPC.GetComponent<NPCController>().posInLine = 99;
    pooledNPC.GetComponent<NPCController>().gaveCheck = "notdone";
  }
  public void SpawnFirstBadguy()
  {
    StartCoroutine(SpawnFirstBadguyCor());
  }
  IEnumerator SpawnFirstBadguyCor()
  {
    yield return new WaitForSeconds(2f);

    // Uses the same ground spawn point as SpawnBadguy's first location, and hands the bad guy to
    // the TutorialScript on this object to follow.
    GameObject obj = PoolScript.current.GetPooledBadguy();
    obj.transform.position = new Vector3(-4.5f, -0.2f, -0.1f);
    obj.SetActive(true);
    obj.GetComponent<BadguyController>().tutBadguy = true;
    GetComponent<TutorialScript>().followBadguy = obj.GetComponent<BadguyController>();

    obj.GetComponent<BadguyController>().Spawned();

    badguysSpawned += 1;
  }
  IEnumerator SpawnBadguys(int gangSize)
  {
    SpawnBadguy();
    yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
    // Each extra member needs a larger gang size and, from the third on, a higher difficulty:
    // member n needs gangSize > n−1 and difficulty > n−3. For example, gangSize 8 at difficulty 2
    // gives four bad guys, because the fifth needs difficulty above 2.
    if (gangSize > 1)
    {
      SpawnBadguy();
      yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
      if (gangSize > 2 && GameManager.difficulty > 0)
      {
        SpawnBadguy();
        if (gangSize > 3 && GameManager.difficulty > 1)
        {
          yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
          SpawnBadguy();
          if (gangSize > 4 && GameManager.difficulty > 2)
          {
            yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
            SpawnBadguy();
            if (gangSize > 5 && GameManager.difficulty > 3)
            {
              yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
              SpawnBadguy();
              if (gangSize > 6 && GameManager.difficulty > 4)
              {
                yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
                SpawnBadguy();
                if (gangSize > 7 && GameManager.difficulty > 5)
                {
                  yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
                  SpawnBadguy();
                }
              }
            }
          }
        }
      }
    }
  }
  void SpawnBadguy()
  {
    GameObject pooledBadguy = PoolScript.current.GetPooledBadguy();

    GameObject pooledRope = PoolScript.current.GetPooledRope();

    //return if no object is available, you can omit/alter this condition if you don't want it
    if (pooledBadguy == null || !canSpawn)
    {
      return;
    }
    // Integer range 0 to 2 yields 0 or 1: 0 spawns at the ground entry point, and 1 drops the bad
    // guy from above with a rope.
    int spawnLocation = Random.Range(0, 2);

    if (spawnLocation == 0)
    {
      pooledBadguy.transform.position = new Vector3(-4.5f, -0.2f, -0.1f);
    }
    else if (spawnLocation == 1)
    {
      float hole = Random.Range(-3f, 3.5f);
      pooledBadguy.transform.position = new Vector3(hole, 5f, -0.1f);

      // The rope shares the bad guy's random x and sits at z 2, behind the bad guy's z of -0.1.
      pooledRope.transform.position = new Vector3(hole, Random.Range(3.4f, 3.8f), 2f);
      pooledRope.SetActive(true);
      pooledRope.GetComponent<RopeScript>().PlayAnim();
    }

    pooledBadguy.SetActive(true);

    pooledBadguy.GetComponent<BadguyController>().Spawned();

    // Counted only when a bad guy was actually activated.
    badguysSpawned += 1;
  }
}
