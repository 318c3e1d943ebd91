/*
 * Deactivates its own GameObject whenever Done is called.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	public void Done(){
		gameObject.SetActive (false);
	}
}
