/*
 * Keeps reusable, inactive copies of eight prefab kinds (NPCs, bad guys, ropes, hits, dollar,
 * land, glass and roof effects) so that objects do not have to be created during play. Awake
 * publishes the instance through the static current and fills every pool before any other script's
 * Start can ask for one. Each Get method returns the first copy that is inactive in the hierarchy.
 * If every copy is active it either instantiates a new one at a fixed position and adds it to the
 * pool, or returns null when willGrow is false. Get methods do not activate what they return, so a
 * caller must activate it, or the same object comes back on the next call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolScript : MonoBehaviour {

	/// <summary>
	/// Static access point, set in Awake; only the last PoolScript to wake is reachable through it.
	/// </summary>
	public static PoolScript current;
	/// <summary>
	/// Prefab set on the component rather than loaded in code, as are rope1, hit1 and land1.
	/// </summary>
	public GameObject NPC1;
	List<GameObject> pooledNPCs;
	/// <summary>
	/// Loaded in CreatePools from Resources by name, as are dollar1, glass1 and roof1; a missing
	/// resource makes the cast below give null.
	/// </summary>
	private GameObject badguy1;
	List<GameObject> pooledBadguys;
    public GameObject rope1;
    List<GameObject> pooledRopes;
    public GameObject hit1;
    List<GameObject> pooledHits;
    private GameObject dollar1;
    List<GameObject> pooledDollars;
    public GameObject land1;
    List<GameObject> pooledLands;
    private GameObject glass1;
    List<GameObject> pooledGlass;
    private GameObject roof1;
    List<GameObject> pooledRoof;

	/// <summary>
	/// When false, an exhausted pool returns null instead of growing.
	/// </summary>
	public bool willGrow = true;

	/// <summary>
	/// Initial copy counts for each pool; a value of 0 leaves that pool empty, so every request has
	/// to grow it.
	/// </summary>
	public int NPCsAmount = 5; //For Hierarchy
	public int badguysAmount = 5;
    public int ropesAmount = 5;
    public int hitsAmount = 5;
    public int dollarsAmount = 5;
    public int landsAmount = 5;
    public int glassAmount = 5;
    public int roofAmount = 5;

	void Awake () {
		// Set before CreatePools so that current is valid even if pool creation fails partway.
		current = this;
		CreatePools();
	}

	/// <summary>
	/// Fills the pools from Awake, before any Start can make a request.
	/// </summary>
	void CreatePools () {
		// Copies made here use the prefab's own position and rotation; only copies made when a
		// pool grows get a spawn location.
		pooledNPCs = new List<GameObject>();
		for(int i = 0; i  < NPCsAmount; i++){
			GameObject obj = (GameObject)Instantiate(NPC1);
			// Deactivated at once because inactivity is the only marker of a free slot.
			obj.SetActive(false);
			pooledNPCs.Add(obj);
	}
			
        //bad guy1
        badguy1 = (GameObject)Resources.Load("BADGUY");
		// The bad-guy prefab is only available after this load, so the growth path in
		// GetPooledBadguy depends on CreatePools having run.
		pooledBadguys = new List<GameObject>();
		for(int i = 0; i < badguysAmount; i++){
			GameObject obj = (GameObject)Instantiate(badguy1);
			obj.SetActive(false);
			pooledBadguys.Add(obj);
		}

	// rope1
	pooledRopes = new List<GameObject>();
        for(int i = 0; i  < ropesAmount; i++){
            GameObject obj = (GameObject)Instantiate(rope1);
            obj.SetActive(false);
            pooledRopes.Add(obj);
    }

    // hit1
    pooledHits = new List<GameObject>();
        for(int i = 0; i  < hitsAmount; i++){
            GameObject obj = (GameObject)Instantiate(hit1);
            obj.SetActive(false);
            pooledHits.Add(obj);
        }

    // dollar1
    dollar1 = (GameObject)Resources.Load("Dollar Particle System");
    // Same Resources pattern as the bad guys, using the "Dollar Particle System" asset.
    pooledDollars = new List<GameObject>();
        for(int i = 0; i  < dollarsAmount; i++){
            GameObject obj = (GameObject)Instantiate(dollar1);
            obj.SetActive(false);
            pooledDollars.Add(obj);
        }

    // land1
    pooledLands = new List<GameObject>();
        for(int i = 0; i  < landsAmount; i++){
            GameObject obj = (GameObject)Instantiate(land1);
            obj.SetActive(false);
            pooledLands.Add(obj);
        }

    // glass
    glass1 = (GameObject)Resources.Load("Glass Particle System");
    // Glass copies made when this pool grows spawn at a different position from the other kinds.
    pooledGlass = new List<GameObject>();
        for(int i = 0; i  < glassAmount; i++){
            GameObject obj = (GameObject)Instantiate(glass1);
            obj.SetActive(false);
            pooledGlass.Add(obj);
    }

    // roof
    roof1 = (GameObject)Resources.Load("Roof Particle System");
    // Roof copies made when this pool grows are placed high up, at y = 3.32.
    pooledRoof = new List<GameObject>();
        for(int i = 0; i  < roofAmount; i++){
            GameObject obj = (GameObject)Instantiate(roof1);
            obj.SetActive(false);
            pooledRoof.Add(obj);
    }

}
	
	void Update () {

	}

	/// <summary>
	/// Linear scan in list order, so lower-index copies are reused first; the cost grows with the
	/// pool size.
	/// </summary>
	public GameObject GetPooledNPC () {
		for (int i = 0; i < pooledNPCs.Count; i++) {
			if (!pooledNPCs[i].activeInHierarchy) {
				return pooledNPCs[i];
			}
		}

		// A grown copy is added without being deactivated, so it counts as free only once it is
		// inactive.
		if (willGrow) {
            Vector3 spawnLoc = new Vector3(-8.0f, 0, 0.2f);
            GameObject obj = (GameObject)Instantiate(NPC1, spawnLoc, this.transform.rotation);
			pooledNPCs.Add(obj);
			return obj;
		}

		// The caller must handle null when the pool is full and growth is off.
		return null;
	}

    /// <summary>
    /// Same scan-then-grow steps as GetPooledNPC, with spawn z 0.1 instead of 0.2.
    /// </summary>
    public GameObject GetPooledBadguy () {
        for (int i = 0; i < pooledBadguys.Count; i++) {
            if (!pooledBadguys[i].activeInHierarchy) {
                return pooledBadguys[i];
            }
        }

        if (willGrow) {
            Vector3 spawnLoc = new Vector3(-8.0f, 0, 0.1f);
            GameObject obj = (GameObject)Instantiate(badguy1, spawnLoc, this.transform.rotation);
            pooledBadguys.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledRope () {
        for (int i = 0; i < pooledRopes.Count; i++) {
            if (!pooledRopes[i].activeInHierarchy) {
                return pooledRopes[i];
            }
        }

        if (willGrow) {
            Vector3 spawnLoc = new Vector3(-8.0f, 0, 0.1f);
            GameObject obj = (GameObject)Instantiate(rope1, spawnLoc, this.transform.rotation);
            pooledRopes.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledHits () {
        for (int i = 0; i < pooledHits.Count; i++) {
            if (!pooledHits[i].activeInHierarchy) {
                return pooledHits[i];
            }
        }

        if (willGrow) {
            Vector3 spawnLoc = new Vector3(-8.0f, 0, 0.1f);
            GameObject obj = (GameObject)Instantiate(hit1, spawnLoc, this.transform.rotation);
            pooledHits.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledDollars () {
        for (int i = 0; i < pooledDollars.Count; i++) {
            if (!pooledDollars[i].activeInHierarchy) {
                return pooledDollars[i];
            }
        }

        if (willGrow) {
            Vector3 spawnLoc = new Vector3(-8.0f, 0, 0.1f);
            GameObject obj = (GameObject)Instantiate(dollar1, spawnLoc, this.transform.rotation);
            pooledDollars.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledLands () {
        for (int i = 0; i < pooledLands.Count; i++) {
            if (!pooledLands[i].activeInHierarchy) {
                return pooledLands[i];
            }
        }

        if (willGrow) {
            Vector3 spawnLoc = new Vector3(-8.0f, 0, 0.1f);
            GameObject obj = (GameObject)Instantiate(land1, spawnLoc, this.transform.rotation);
            pooledLands.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledGlass () {
        for (int i = 0; i < pooledGlass.Count; i++) {
            if (!pooledGlass[i].activeInHierarchy) {
                return pooledGlass[i];
            }
        }

        if (willGrow) {
            // Unlike the other pools, grown glass copies appear at their own position: x -3.6, y
            // 0.75, z -2.6.
            Vector3 spawnLoc = new Vector3(-3.6f, 0.75f, -2.6f);
            GameObject obj = (GameObject)Instantiate(glass1, spawnLoc, this.transform.rotation);
            pooledGlass.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledRoof () {
        for (int i = 0; i < pooledRoof.Count; i++) {
            if (!pooledRoof[i].activeInHierarchy) {
                return pooledRoof[i];
            }
        }

        if (willGrow) {
            // Grown roof copies appear centred at x 0, y 3.32, z -2.6.
            Vector3 spawnLoc = new Vector3(0f, 3.32f, -2.6f);
            GameObject obj = (GameObject)Instantiate(roof1, spawnLoc, this.transform.rotation);
            pooledRoof.Add(obj);
            return obj;
        }


        return null;
    }
}
