/*
 * Bobs this UI element up and down forever. Start launches the Move coroutine, which raises the
 * position by 5 units and lowers it back, pausing 0.15 s after each step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ImageMover : MonoBehaviour {
    RectTransform rect;

	// Use this for initialization
	void Start () {
        rect = GetComponent<RectTransform>();
        StartCoroutine("Move");
	}

    IEnumerator Move()
    {
        Vector3 pos = rect.position;

        while(true) {
            pos.y = pos.y + 5;
            rect.position = pos;
            yield return new WaitForSeconds(0.15f);
            pos.y = pos.y - 5;
            rect.position = pos;
            yield return new WaitForSeconds(0.15f);
        }

    }
}
