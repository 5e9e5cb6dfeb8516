/*
 * Plays a runner character's jump and slide clips from Space, the arrow keys or single-finger
 * vertical swipes, each followed by a queued running clip, and moves its box collider to suit the
 * clip playing. Die stops this input and starts PlayDeath, which saves score and coin values from
 * the Road object to PlayerPrefs and loads the menu scene.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CharacterOneAnimation : MonoBehaviour
{
	public Vector2 StartPos;
	/// <summary>
	/// Finger tracked for a swipe, or -1 while none is.
	/// </summary>
	public int  SwipeID = -1;
	public float minMovement = 20.0f;
	public float jumpSpeed = 1.0f;
	
	private string current_animation = "run";
	
	private BoxCollider col;
	
	public virtual void Start ()
	{
		base.GetComponent<Animation>() ["running_inPlace"].speed = 1.0f;
		base.GetComponent<Animation>() ["slide"].speed = 1.0f;
		base.GetComponent<Animation>() ["jump_inPlace"].speed = 1.0f;
		col = (BoxCollider)GetComponentInChildren (typeof(BoxCollider));
	}

	public virtual void  Update ()
	{
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)) {
			base.GetComponent<Animation>().Play("jump_inPlace");
			base.GetComponent<Animation>().PlayQueued("running_inPlace");
		}
		
       
		if (Input.GetKeyDown (KeyCode.DownArrow)) {
                              base.GetComponent<Animation>().Play ("slide");
                              base.GetComponent<Animation>().PlayQueued("running_inPlace");
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			
		}
		
		// desktrop inputs
		
		
		Vector2 SwipePos;
		Vector2 SwipeDelta;
		
		var touches = Input.touches;
		var t = 0;
		
		
		while (t < touches.Length)
		{
			SwipePos = touches[t].position;

			// A new touch is taken only when no finger is tracked, so further fingers are ignored
			// until the tracked one ends or swipes.
			if ((touches[t].phase == TouchPhase.Began) && (SwipeID == -1)) {
				
				SwipeID = touches[t].fingerId;
				StartPos = SwipePos;
				
			} else if (touches[t].fingerId == SwipeID) {
				
				SwipeDelta = SwipePos - StartPos;
				
				// Example: a delta of (5, 30) pixels has length about 30.4, over the 20 minimum,
				// and since |y| > |x| with y > 0 it counts as an up swipe and jumps.
				if ((touches[t].phase == TouchPhase.Moved) && (SwipeDelta.magnitude > minMovement)) {
					
					SwipeID = -1;
					
					if (Mathf.Abs(SwipeDelta.x) > Mathf.Abs(SwipeDelta.y)) {
						
						if (SwipeDelta.x > 0) {						// Right swipe
						} else { 
							
						}
						
					} else {	
						
						if (SwipeDelta.y > 0) {								// Up swipe
							
							base.GetComponent<Animation>().Play("jump_inPlace");
							base.GetComponent<Animation>().PlayQueued("running_inPlace");


						} else {											// Down swipe
								base.GetComponent<Animation>().Play ("slide");
								base.GetComponent<Animation>().PlayQueued("running_inPlace");

						}
						
					}
					
				} else if ((touches[t].phase == TouchPhase.Canceled) || (touches[t].phase == TouchPhase.Ended)) SwipeID = -1;
			}
			
			t++;
		}
		// The first clip found playing, in this order, sets the centre; if none plays it stays as
		// it was.
		if (base.GetComponent<Animation>().IsPlaying ("running_inPlace")) {
			col.center = new Vector3 (0, 1.37f, 0);	
		
		} else  if (base.GetComponent<Animation>().IsPlaying ("jump_inPlace")) {
			col.center = new Vector3 (0, 2.9f, 0);
			
		} else if (base.GetComponent<Animation>().IsPlaying ("slide")) {
			col.center = new Vector3 (0, 1.9f, 0);	
		}
	}
	
	public virtual void  Die ()
	{
		// With the component disabled Update stops, so input can't start clips during the fall.
		enabled = false;
		StartCoroutine (PlayDeath());
	}
	
	
	public virtual IEnumerator PlayDeath ()
	{
		base.GetComponent<Animation>().Play("shoulder_hit_and_fall");
		while (base.GetComponent<Animation>().isPlaying)
			yield return null;
		
		Road roadScript = (Road)FindObjectOfType (typeof(Road));
		
		//saving some values which will persist
		PlayerPrefs.SetInt ("cur_score", roadScript.score);
		PlayerPrefs.SetInt ("cur_coin", roadScript.coins);
		PlayerPrefs.SetInt ("total_coin", roadScript.coins + PlayerPrefs.GetInt ("total_coin", 0));
		// The score is written to the first of the five high score slots holding less, so at most
		// one slot changes.
		for (int i = 0; i < 5; i++) {
			if (PlayerPrefs.GetInt ("high_score_" + i) < roadScript.score) {
				PlayerPrefs.SetInt ("high_score_" + i, roadScript.score);
				break;
			}
		}
		
		
		// Reset the level back to entry state
		Application.LoadLevel ("_menu");
		yield return null;
	}
	
	
	// Nothing to do here
	public virtual void  Main () 
	{
	}
}
