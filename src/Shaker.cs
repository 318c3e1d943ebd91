/*
 * Jiggles this object for shakeDuration seconds after Shake is called, then puts it back at the
 * position recorded in Awake.
 */
using UnityEngine;

public class Shaker : MonoBehaviour {

    public float shakeDuration = 0.5f;
    public float xShake = 0.1f;
    public float yShake = 0.1f;

    private Vector3 startPos;
    private Vector3 startScale;
    private bool shaking = false;
    
    private float elapsed = 0.0f;

    void Awake()
    {
        startPos = gameObject.transform.position;
        startScale = gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update () {
        if (shaking)
        {

            elapsed += Time.deltaTime;
            if (elapsed < shakeDuration)
            {
                // Each frame adds a fresh offset on both axes, positive with the default limits,
                // so the object drifts up and right until the reset. Calling Shake mid-shake does
                // not restart the timer.
                gameObject.transform.position += new Vector3(Random.Range(0.01f, xShake), Random.Range(0.01f, yShake), 0);
            }
            else
            {
                elapsed = 0;
                shaking = false;
                gameObject.transform.position = startPos;
            }
        }
	}

    public void Shake()
    {
        shaking = true;
    }
}
