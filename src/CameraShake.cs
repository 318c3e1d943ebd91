/*
 * Jitters the camera to random nearby positions for a set time after Shake is called, then returns
 * it to where it started.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	private Vector3 startPos;
	public float shakeDuration = 0.5f;
	public float xShake = 0.1f;
	public float yShake = 0.1f;
	private bool shaking;
	
	private float elapsed;

	void Awake(){
		startPos = transform.position;
	}

	// Update is called once per frame
	void Update () {
		if(shaking){
			elapsed += Time.deltaTime;
			if(elapsed < shakeDuration){
				
				// Positions are absolute, from 0.01 up to xShake or yShake, with z fixed at -10,
				// rather than offsets from startPos.
				transform.position = new Vector3(Random.Range(0.01f, xShake), Random.Range(0.01f, yShake), -10f);
			}else{
				elapsed = 0f;
				shaking = false;
				transform.position = startPos;
			}
		}
	}

	public void Shake(){
		// Calling again mid-shake does not restart the timer.
		shaking = true;
	}
}
