/*
 * Eases this object's x toward the target's x each frame, clamps it to between -1 and 2, and
 * leaves y and z unchanged.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
 // The target we are following
 public Transform target;
  float xPos;
 public float dampTime = 0.15f;

 void Start()
 {
 }

 void Update()
 {
   // The fraction moved per frame is dampTime times deltaTime: at 60 fps that is 0.15 × 0.0167 ≈
   // 0.0025, so about a quarter of a percent of the gap closes each frame.
   xPos = Mathf.Lerp(transform.position.x, target.transform.position.x, dampTime * Time.deltaTime);
   if (xPos > 2f)
   {
     xPos = 2f;
   }
   else if (xPos < -1f)
   {
     xPos = -1f;
   }
   transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
 }
}
