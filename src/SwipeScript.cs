/*
 * Reads touch swipes while GameController.running is set and sends each one to the
 * PlayerController taken from this object in Awake. The swipe becomes a call to AttackRight,
 * AttackLeft, AttackUp or AttackDown. Update handles every touch each frame: a Began stores when
 * and where the gesture started, and a Canceled voids it. An Ended judges the gesture's duration
 * and length, and then its main axis.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour
{

    public GameObject left;
    public GameObject right;
    public GameObject up;
    public GameObject down;

    private PlayerController pc;

    void Awake()
    {
        pc = GetComponent<PlayerController>();
    }

    /// <summary>
    /// One start point, start time and flag serve all fingers. With two fingers down, the later
    /// Began decides what the next Ended is measured from.
    /// </summary>
    private Vector2 fingerStartPos = Vector2.zero;
    private float minSwipeDist = 50.0f;
    private float maxSwipeTime = 0.5f;
    private float fingerStartTime = 0.0f;
    private bool isSwipe;

    void Update()
    {
        if (!GameController.running)
        {
            return;
        }

        if(Input.touchCount > 0)
        {

            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;
                        break;

                    case TouchPhase.Canceled:
                        isSwipe = false;
                        break;

                    case TouchPhase.Ended:

                        // A gesture counts only if it took under 0.5 s and covered more than 50
                        // pixels. For example, 0.2 s and 40 pixels is rejected as too short, while
                        // 0.4 s and 90 pixels passes.
                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            // The axis with the larger movement decides, and equal movement counts
                            // as vertical. A move of (-30, 150) is vertical with a positive y, so
                            // swipeType is (0, 1) and AttackUp is called. Only one attack fires
                            // per swipe because the other component stays zero.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                // the swipe is horizontal:
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            else
                            {
                                // the swipe is vertical:
                                swipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            if (swipeType.x != 0.0f)
                            {
                                if (swipeType.x > 0.0f)
                                {
                                    // MOVE RIGHT
                                    pc.AttackRight();
                                }
                                else
                                {
                                    // MOVE LEFT
                                    pc.AttackLeft();

                                }
                            }

                            if (swipeType.y != 0.0f)
                            {
                                if (swipeType.y > 0.0f)
                                {
                                    // MOVE UP
                                    pc.AttackUp();

                                }
                                else
                                {
                                    // MOVE DOWN
                                    pc.AttackDown();

                                }
                            }


                        }

                        break;
                }
            }
        }
    }

   
}
