/*
 * Steers a Rigidbody2D with EasyTouch swipes. During a swipe, the direction from the swipe's start
 * to the current touch point becomes the movement direction, and the object is rotated to match.
 * Every frame, Update sets the velocity to that direction times a fixed speed of 3. The object
 * therefore keeps moving in the last swiped direction after the swipe ends. The gesture handlers
 * are attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
public class move : MonoBehaviour
{
    Vector2 movetowards = Vector2.up;
    float speed = 3;
    Rigidbody2D rigid;
    Vector2 startPosition = Vector2.zero;
    bool isEnter;
    public bool isControl = true;
    // Start is called before the first frame update
    void Start()
    {
        movetowards = Vector2.up;
        EasyTouch.On_Swipe += EasyTouch_On_Swipe;
        EasyTouch.On_SwipeEnd += EasyTouch_On_SwipeEnd;
        rigid = GetComponent<Rigidbody2D>();
    }
    void OnDestroy()
    {
        EasyTouch.On_Swipe -= EasyTouch_On_Swipe;
        EasyTouch.On_SwipeEnd -= EasyTouch_On_SwipeEnd;
    }
    private void EasyTouch_On_Swipe(Gesture gesture)
    {
        // isEnter marks a swipe in progress, so the start point is captured only on the swipe's
        // first callback; SwipeEnd clears the flag for the next swipe.
        if (!isEnter)
        {
            startPosition = gesture.startPosition;
        }
        isEnter = true;
        Vector2 nowPoint = gesture.position;
        movetowards = (nowPoint - startPosition).normalized;
        // Normalizing gives zero when the touch has not moved from the start point, and rotation
        // is skipped then.
        if (movetowards != Vector2.zero)
        {
            //进行旋转
            float angle;
            // Vector2.Angle is unsigned (0 to 180), so the sign comes from x. A rightward swipe
            // (1,0) gives -90, and adding 180 yields a z rotation of 90.
            if (movetowards.x > 0)
            {
                angle = -Vector2.Angle(Vector2.up, movetowards);
            }
            else
            {
                angle = Vector2.Angle(Vector2.up, movetowards);
            }
            transform.eulerAngles = new Vector3(0, 0, angle + 180);
        }
    }
    private void EasyTouch_On_SwipeEnd(Gesture gesture)
    {
        isEnter = false;
    }
    // Update is called once per frame
    void Update()
    {
        //移动
        rigid.velocity = movetowards * speed;
    }
}
