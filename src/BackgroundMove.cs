/*
 * Drifts the object diagonally in fixed steps on a timer, with the horizontal direction bouncing
 * between its start x and start x plus maxMove. Start records the bounds and optionally sets the
 * texture to tile, and Update applies one step per elapsed interval.
 */
using UnityEngine;

public class BackgroundMove : MonoBehaviour {

	public float xMove = 0.01f;
	public float yMove = 0.01f;
	public float maxMove = 0.1f;
	public bool repeatingBG;
	private Vector3 moving;
	private float move = 0.1f;

	private bool left; 
	private float elapsed;

	private float xMin;
	private float xMax;
	private float yMax;
	private float yMin;
	
	// Use this for initialization
	void Start () {
		if(repeatingBG){
			GetComponent<Renderer>().material.mainTexture.wrapMode = TextureWrapMode.Repeat;
		}
		
		moving = new Vector3(xMove, yMove, 0f);
		xMax = transform.position.x  + maxMove;
		yMax = transform.position.y + maxMove;
		xMin = transform.position.x;
		yMin = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		// Steps happen at most once per 0.1 s, so with xMove 0.01 and maxMove 0.1 from x = 0 the
		// object reaches x > 0.1 after about 11 steps, then reverses until x < 0.
		elapsed += Time.deltaTime;
		if(elapsed < move){
			return;
		}
		elapsed = 0;
		if(transform.position.x > xMax){
			left = true;
		}
		if(transform.position.x < xMin){
			left = false;
		}
		if(left){
			// The same vector is subtracted or added, so y reverses together with x.
			transform.position = transform.position - moving;
		}else{
			transform.position = transform.position + moving;
		}
	}
}
