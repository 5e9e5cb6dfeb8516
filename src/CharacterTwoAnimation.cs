/*
 * Plays a second character's jump and slide clips from keys or vertical single-finger swipes,
 * queuing the run clip after each, and shifts its box collider to match. On Die, input stops and
 * PlayDeath waits for the death clip, stores the run's score and coins in PlayerPrefs and loads
 * the menu scene.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CharacterTwoAnimation : MonoBehaviour
{
	public Vector2 StartPos;
	public int  SwipeID = -1;
	/// <summary>
	/// Distance in pixels a tracked finger must move from StartPos before it counts as a swipe.
	/// </summary>
	public float minMovement = 20.0f;
	public float jumpSpeed = 1.0f;
	
	private string current_animation = "run";
	
	private BoxCollider col;
	
	public virtual void Start ()
	{
		base.GetComponent<Animation>() ["run"].speed = 1.0f;
		base.GetComponent<Animation>() ["slide"].speed = 1.0f;
		base.GetComponent<Animation>() ["jump"].speed = 1.0f;
		// Caches the first BoxCollider on this object or its children; Update moves its centre.
		col = (BoxCollider)GetComponentInChildren (typeof(BoxCollider));
	}

	public virtual void  Update ()
	{
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)) {
			base.GetComponent<Animation>().Play("jump");
			base.GetComponent<Animation>().PlayQueued("run");
		}
		
       
		if (Input.GetKeyDown (KeyCode.DownArrow)) {
                              base.GetComponent<Animation>().Play ("slide");
                              base.GetComponent<Animation>().PlayQueued("run");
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

			if ((touches[t].phase == TouchPhase.Began) && (SwipeID == -1)) {
				
				SwipeID = touches[t].fingerId;
				StartPos = SwipePos;
				
			} else if (touches[t].fingerId == SwipeID) {
				
				SwipeDelta = SwipePos - StartPos;
				
				if ((touches[t].phase == TouchPhase.Moved) && (SwipeDelta.magnitude > minMovement)) {
					
					// Cleared before acting so the same drag fires only once; the finger must
					// touch down again for another swipe.
					SwipeID = -1;
					
					if (Mathf.Abs(SwipeDelta.x) > Mathf.Abs(SwipeDelta.y)) {
						
						if (SwipeDelta.x > 0) {						// Right swipe
						} else { 
							
						}
						
					} else {	
						
						if (SwipeDelta.y > 0) {								// Up swipe
							
							base.GetComponent<Animation>().Play("jump");
							base.GetComponent<Animation>().PlayQueued("run");


						} else {											// Down swipe
								base.GetComponent<Animation>().Play ("slide");
								base.GetComponent<Animation>().PlayQueued("run");

						}
						
					}
					
				} else if ((touches[t].phase == TouchPhase.Canceled) || (touches[t].phase == TouchPhase.Ended)) SwipeID = -1;
			}
			
			t++;
		}
		// Run leaves the centre at the collider's origin, while jump and slide raise it by 0.9 and
		// 0.6; the first match in this order wins.
		if (base.GetComponent<Animation>().IsPlaying ("run")) {
			col.center = new Vector3 (0, 0, 0);	
		
		} else  if (base.GetComponent<Animation>().IsPlaying ("jump")) {
			col.center = new Vector3 (0, 0.9f, 0);
			
		} else if (base.GetComponent<Animation>().IsPlaying ("slide")) {
			col.center = new Vector3 (0, 0.6f, 0);	
		}
	}
	
	public virtual void  Die ()
	{
		enabled = false;
		StartCoroutine (PlayDeath());
	}
	
	
	public virtual IEnumerator PlayDeath ()
	{
		base.GetComponent<Animation>().Play("death");
		// isPlaying is true while any clip plays, so this waits for all of them to finish.
		while (base.GetComponent<Animation>().isPlaying)
			yield return null;
		
		Road roadScript = (Road)FindObjectOfType (typeof(Road));
		
		//saving some values which will persist
		PlayerPrefs.SetInt ("cur_score", roadScript.score);
		PlayerPrefs.SetInt ("cur_coin", roadScript.coins);
		// Coins accumulate across runs; a missing total counts as 0.
		PlayerPrefs.SetInt ("total_coin", roadScript.coins + PlayerPrefs.GetInt ("total_coin", 0));
		// Only the first slot below the new score is overwritten and the loop stops there.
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
