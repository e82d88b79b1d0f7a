/*
 * Steers a 2D body straight toward a player-tagged object every frame and rotates it to face its
 * motion. It searches only while it has no target, and drops the target once that object is
 * deactivated.
 */
using UnityEngine;


public class EliteAIController : MonoBehaviour
{

    Rigidbody2D rigid;
    Transform target;

    // Use this for initialization
    void Start () {
        // rigid is cached here, so Update and StopMove rely on Start having run first.
        rigid = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {
        if (!GetComponent<Character>().isDead)
        {
            if (target == null)
            {
                // Sweeps a radius-100 circle upward from this position, so colliders overlapping
                // it at the start are included.
                RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 100, Vector2.up);
                if (hits != null)
                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        // Skips this object's own collider; when several players are hit, the last
                        // one in the array wins.
                        if (hits[i].transform != transform && hits[i].transform.tag == "Player")
                        {
                            target = hits[i].transform;
                        }
                    }
                }
            }
            else
            {
                // A normalized direction gives a speed of one unit per second.
                rigid.velocity = (target.position - transform.position).normalized;
                if (rigid.velocity != Vector2.zero)
                {
                    float angle;
                    // Vector3.Angle is unsigned (0 to 180), so the sign comes from x: moving right
                    // (1,0) gives 90, negated to -90, which turns the up axis clockwise to face
                    // right.
                    if (rigid.velocity.x > 0)
                    {
                        angle = -Vector3.Angle(Vector3.up, rigid.velocity);
                    }
                    else
                    {
                        angle = Vector3.Angle(Vector3.up, rigid.velocity);
                    }
                    transform.eulerAngles = new Vector3(0, 0, angle);
                }
            }
            if (target != null && !target.gameObject.activeInHierarchy)
            {
                target = null;
            }
        }
    }


    public void StopMove()
    {
        // This stays zero only while there is no target, because Update rewrites velocity every
        // frame while one is held.
        rigid.velocity = Vector2.zero;
    }
}
