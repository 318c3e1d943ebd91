/*
 * Turns quick single-finger flicks on a touch screen into attack calls on the
 * Game2PlayerController found on the same object in Awake. Each frame while GameController.running
 * is set, Update walks the active touches. Began records a start time and position, Canceled voids
 * the gesture, and Ended measures the gesture. If it was short enough in time and long enough in
 * distance, Ended picks the dominant axis and calls one of four attack methods. The start state
 * lives in shared fields, so touches are not tracked apart from one another.
 */
using UnityEngine;

public class GenericSwipeScript : MonoBehaviour
{

    private Game2PlayerController pc;

    void Awake()
    {
        pc = GetComponent<Game2PlayerController>();
    }

    /// <summary>
    /// The start point and start time are shared by all fingers. A second finger's Began overwrites
    /// the first one's, and the next Ended is measured against it.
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

        if (Input.touchCount > 0)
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

                        // Example: a touch that began at (100, 200) at time 3.0 and ends at (220,
                        // 160) at 3.3 gives 0.3 s and about 126 pixels. That passes both limits
                        // (under 0.5 s, over 50 pixels).
                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            // The larger component wins, and a tie goes vertical. Since the
                            // distance is over 50, the chosen component is never zero, so exactly
                            // one of the four attacks fires per swipe. With (120, -40) the swipe
                            // is horizontal and gives (1, 0), which calls AttackRight.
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
