/*
 * Drives a computer-controlled Character. On enable it resets the time scale, picks a random skin
 * and loads its sprite, then turns on MoveBetween once after Tool.isStart becomes true. Leaving a
 * "stage" trigger marks it dead, sends its numsize to lastOne if that one is alive, and starts
 * Disappear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIController : Character
{
    /// <summary>
    /// Update enables MoveBetween once and then clears this flag; init sets it back so a re-enabled
    /// object waits for the start again.
    /// </summary>
    bool isControl = true;
    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        Time.timeScale = 1;
        Skin = Tool.RandomSkin();
        init();
    }

    public override void init()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        isControl = true;
        // The sprite path joins path, the size string and the skin string, so numsize and Skin
        // must be set before init runs.
        spriteRenderer.sprite = Resources.Load<Sprite>(path + Tool.SizeToString(numsize) + Tool.SkinToString(Skin));
        base.init();
    }

    void Update()
    {
        if (Tool.isStart && isControl)
        {
            GetComponent<MoveBetween>().enabled = true;
            isControl = false;
        }
    }

    void OnDisable()
    {
        disactive();
        GetComponent<MoveBetween>().enabled = false;
        GetComponent<PolyNavAgent>().enabled = true;
        GetComponent<PolyNavAgent>().Stop();
    }

    public void DeathDecision(Collider2D collision)
    {
          // The isDead check keeps death handling to a single run even if several stage triggers
          // are exited.
          if (collision.gameObject.tag == "stage" && !isDead)
          {
               isDead = true;
               GetComponent<MoveBetween>().enabled = false;
               GetComponent<TrailRenderer>().enabled = false;
               if (lastOne != null && !lastOne.GetComponent<Character>().isDead)
               {
                    lastOne.SendMessage("BecomeBigger", numsize,SendMessageOptions.DontRequireReceiver);
               }
               StartCoroutine(Disappear());
               // Making the collider a trigger stops physical collisions while Disappear runs.
               GetComponent<Collider2D>().isTrigger = true;
          }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        DeathDecision(collision);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        EnterCollision(collision);
    }

    public override void EnterCollision(Collision2D collision)
    {
        // LoseController turns the agent off, so c is stopped only in that state.
        if (!GetComponent<PolyNavAgent>().enabled)
        {
            StopCoroutine(c);
        }
        base.EnterCollision(collision);     
        GetComponent<MoveBetween>().MoveRandom();
    }

    public override IEnumerator LoseController()
    {
        // Navigation pauses for waitForSeconds and is then switched back on.
        GetComponent<PolyNavAgent>().enabled = false;
        yield return waitForSeconds;
        GetComponent<PolyNavAgent>().enabled = true;
    }
}
