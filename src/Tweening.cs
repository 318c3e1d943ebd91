/*
 * Slides a GameObject from one local position toward another. StartTween activates the object,
 * plays transitionEffect, places it at the origin and arms the tween. Update then calls Tween each
 * frame until it ends. When disableOnComplete is set, the object is deactivated at the end, after
 * one second if pauseBeforeHide is true.
 */
using UnityEngine;
using System.Collections;

public class Tweening : MonoBehaviour
{
    public AudioClip transitionEffect;
    public bool pauseBeforeHide;


    private GameObject tweenObject;
    private Vector3 origin;
    private Vector3 destination;

    private bool tween;

    private bool needsDisabling;

    void Update()
    {
        if (tween)
        {
            Tween();
        }
    }


    void Tween()
    {
        float speed = 0.1f;
        // Moves a tenth of the remaining distance every frame, so the timing depends on frame
        // rate. The tween ends once x drops below 1, snapping to the destination, or once x passes
        // 3000 when disabling was asked for. From x 1000 toward 0 it takes about 66 frames.
        tweenObject.transform.localPosition = Vector3.Lerp(tweenObject.transform.localPosition, destination, speed);

        if (tweenObject.transform.localPosition.x < 1)
        {
            tweenObject.transform.localPosition = destination;
            tween = false;
            if (needsDisabling)
            {
                if (pauseBeforeHide)
                {
                    StartCoroutine(HideAfter(tweenObject));
                }
                else
                    tweenObject.SetActive(false);
            }
        }

        if(tweenObject.transform.localPosition.x > 3000 && needsDisabling)
        {
            tween = false;
            if (pauseBeforeHide)
            {
                StartCoroutine(HideAfter(tweenObject));
            }
            else
                tweenObject.SetActive(false);

        }
    }

    IEnumerator HideAfter(GameObject obj)
    {
        yield return new WaitForSeconds(1);
        obj.SetActive(false);
    }



    public void StartTween(GameObject obj, Vector3 ori, Vector3 dest, bool disableOnComplete)
    {
        obj.SetActive(true);
        AudioSource.PlayClipAtPoint(transitionEffect, GameController.SOUND);
        obj.transform.localPosition = ori;
        tweenObject = obj;
        origin = ori;
        destination = dest;
        tween = true;
        needsDisabling = disableOnComplete;


    }

}
