/*
 * Shows a rope by playing its child sprite's animation, then hides the whole object three seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class RopeScript : MonoBehaviour {
	
  Animator anim;

  void Start () 
  {
    anim = transform.FindChild("ropeSprite").GetComponent<Animator>();
	}

  void Update()
  {

  }
  public void PlayAnim()
  {
    StartCoroutine(PlayAnimCor());
  }
  IEnumerator PlayAnimCor()
  {
    // The Animator is fetched again here because PlayAnim can be called in the same frame the
    // object is activated, before Start has cached it.
    anim = transform.FindChild("ropeSprite").GetComponent<Animator>();
    anim.Play("RopeShowANIM");

    yield return new WaitForSeconds(3f);

    gameObject.SetActive(false);
  }
}
