/*
 * Calls Kamcord.CaptureFrame before each render of this camera.
 */
using UnityEngine;

public class CaptureFrame : MonoBehaviour {

	void OnPreRender () {
		Kamcord.CaptureFrame();
	}
}
