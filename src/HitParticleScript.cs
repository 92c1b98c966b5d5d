/*
 * Restarts the object's particle system when TurnOff is called, lets it run two seconds, then
 * stops it and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class HitParticleScript : MonoBehaviour {


	void Start () {
	}
	

	void Update () {
	}

    public void TurnOff()
    {
        StartCoroutine(TurnOffCor());
    }

    IEnumerator TurnOffCor()
    {
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Play();

        yield return new WaitForSeconds(2f);

        GetComponent<ParticleSystem>().Stop();

        gameObject.SetActive(false);
    }


}
