/*
 * Detects a phone shake while the player has a special and then triggers the special attack. The
 * raw acceleration is compared with a slowly following low-pass average.
 */
using UnityEngine;

public class CheckShake : MonoBehaviour {

	public float accelerometerUpdateInterval = 1.0f / 60.0f;
	
	public float lowPassKernelWidthInSeconds = 1.0f;
	
	public float shakeDetectionThreshold = 2.0f;

	private float lowPassFilterFactor;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;

	public PlayerController pc;

	// Use this for initialization
	void Start () {
		// With the defaults, 1/60 divided by 1 gives a factor of about 0.0167 per frame.
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		// The threshold is squared once so that it can be compared with sqrMagnitude. For example,
		// 2 becomes 4.
		shakeDetectionThreshold *= shakeDetectionThreshold;
		lowPassValue = Input.acceleration;
	}
	
	// Update is called once per frame
	void Update () {
		if (pc.hasSpecial) {
			acceleration = Input.acceleration;
			lowPassValue = Vector3.Lerp (lowPassValue, acceleration, lowPassFilterFactor);
			deltaAcceleration = acceleration - lowPassValue;
			// A deviation such as (1.5, 1.5, 0) has sqrMagnitude 4.5 and fires. This repeats on
			// every frame the deviation stays above the threshold.
			if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
				pc.SpecialAttack ();
			}
		}
	}
}
