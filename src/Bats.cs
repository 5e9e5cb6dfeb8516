using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Bats : MonoBehaviour
{
	[NonSerialized]
	public static float lastPosition = 0;

	public Bats ()
	{
	}

	public virtual void Awake ()
	{
		// Every bat's Awake sets the shared offset back to zero.
		Bats.lastPosition = 0.0f;
	}

	/// <summary>
	/// Runs only when the bat is more than 10 units behind the camera or more than 200 ahead; it is
	/// then moved past the last placed bat.
	/// </summary>
	public virtual IEnumerator Bat ()
	{
		if (gameObject.transform.position.z - Camera.main.transform.position.z < -10 || gameObject.transform.position.z - Camera.main.transform.position.z > 200) {
			float batPos = UnityEngine.Random.Range (-0.7f, 1.3f);
			float batDist = UnityEngine.Random.Range (250, 200);
			// Shared by every bat, so each one placed lands beyond the previous one, but no more than 200
			// ahead of the camera, past which it would be moved again.
			Bats.lastPosition = Mathf.Min (Bats.lastPosition + batDist, Camera.main.transform.position.z + 200);
			gameObject.transform.localPosition = new Vector3 (batPos, -0.5f, Bats.lastPosition);
			yield return new WaitForSeconds (0.1f);		
		}
	}

	public virtual void Update ()
	{
		this.StartCoroutine (Bat ());
	}

	// Nothing to do here
	public virtual void Main ()
	{
	}

       }
