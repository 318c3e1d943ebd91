/*
 * Alternates a Text or Image colour between two colours while the object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Blinker : MonoBehaviour {

	public Color color1;
	public Color color2;
	public float speed;
	private bool isBlinking = true;
	private Text text;
	public bool isImage;
	private Image image;

	private float timer;

	/// <summary>
	/// Only the component chosen by isImage is fetched, so the other reference stays null.
	/// </summary>
	void Awake() {
		if (isImage) {
			image = GetComponent<Image> ();
		} else {
			text = GetComponent<Text> ();
		}
	}

	/// <summary>
	/// Each enable starts a new coroutine, and deactivating the GameObject stops it.
	/// </summary>
	void OnEnable(){
		StartCoroutine (BlinkText ());
	}

	public IEnumerator BlinkText()
	{
		while (isBlinking) {
			if(isImage){
				image.color = color1;
			}else{
				text.color = color1;
			}
			// speed is the hold time per colour in seconds.
			yield return new WaitForSeconds (speed);
			if(isImage){
				image.color = color2;
			}else{
				text.color = color2;
			}
			yield return new WaitForSeconds (speed);
		}
	}
}
