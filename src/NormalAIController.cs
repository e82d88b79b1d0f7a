/*
 * Drives a 2D body at three units per second toward the nearest player-tagged object, updating on
 * the physics step. Steering can be paused through isControl. OnEnable restores control and clears
 * the target, so an object that is enabled again starts a fresh search. The sprite is turned so
 * its down side points along the motion, and the target is dropped once its Character reports
 * death.
 */
using UnityEngine;

public class NormalAIController : MonoBehaviour
{
    float speed = 3;
    /// <summary>
    /// Outside code can set this to false to pause steering, and velocity then stays at its last
    /// value.
    /// </summary>
    public bool isControl = true;
    Rigidbody2D rigid;
    Transform target;
    public void OnEnable()
    {
        isControl = true;
        target = null;
    }
    // Use this for initialization
    void Start () {
        rigid = GetComponent<Rigidbody2D>();
    }
    
    void FixedUpdate () {
        // A dead or paused body keeps its target but stops steering and searching.
        if (!GetComponent<Character>().isDead && isControl)
        {
            if (target == null)
            {
                RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 100, Vector2.up);
                if (hits != null)
                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        if (hits[i].transform != transform && hits[i].transform.tag == "Player")
                        {
                            // Keeps the closer of each pair of candidates: for example, hits at 5
                            // and 2 units leave the one at 2.
                            if (target == null)
                            {
                                target = hits[i].transform;
                            }
                            else
                            {
                                float dista = Vector2.Distance(transform.position, hits[i].transform.position);
                                float distb = Vector2.Distance(transform.position, target.position);
                                if (dista < distb)
                                {
                                    target = hits[i].transform;
                                }
                            }

                        }
                    }
                }
            }
            else
            {
                rigid.velocity = (target.position - transform.position).normalized * speed;
                if (rigid.velocity != Vector2.zero)
                {
                    float angle;
                    if (rigid.velocity.x > 0)
                    {
                        angle = -Vector3.Angle(Vector3.up, rigid.velocity);
                    }
                    else
                    {
                        angle = Vector3.Angle(Vector3.up, rigid.velocity);
                    }
                    // The extra 180 degrees flips the facing, so the sprite's down axis points
                    // along the motion instead of its up axis.
                    transform.eulerAngles = new Vector3(0, 0, angle+180);
                }
            }
            // Expects the target to carry a Character; a target that is inactive but not dead is
            // still chased.
            if (target != null && target.gameObject.GetComponent<Character>().isDead)
            {
                target = null;
            }
        }
    }
}
