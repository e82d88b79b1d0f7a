/*
 * Runs the pre-round countdown and a looping hand hint each time the game screen is enabled, and
 * handles the revive button. OnEnable resets the shared static time to 3, shows the "3" sprite and
 * starts two coroutines. timeCounting steps the counter sprite every 0.7 s; after "Start" it hides
 * the counter and sets Tool.isStart so play begins. handTips cycles ten hand images every 0.1 s.
 * resurclick puts the player back through resur, marks the revive as used and restores the time
 * scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameScene : MonoBehaviour
{
    public Image timecount;
    public static int time = 3;
    public GameObject Player;
    public GameObject win;
    public GameObject lose;
    public Image handImage;
    /// <summary>
    /// Shared delay for each countdown step, created once and reused by every yield.
    /// </summary>
    WaitForSeconds n = new WaitForSeconds(0.7f);
    int i = 1;

    void OnEnable()
    {
        timecount.sprite = Resources.Load<Sprite>("FightUsing/3@2x");
        timecount.SetNativeSize();
        time = 3;//倒计时从头开始
        StartCoroutine(timeCounting());//倒计时协程
        StartCoroutine(handTips());
        Player.GetComponent<Character>().enabled = true;
        Player.GetComponent<PlayerCntroller>().enabled = true;
        win.SetActive(false);
        lose.SetActive(false);
    }
    /// <summary>
    /// Decrements before waiting, so the sprite shown lags by one step: 3 shows first, then 2, 1
    /// and "Start" each follow 0.7 s apart. On the next pass time reaches -1, which has no sprite
    /// case, and the round starts.
    /// </summary>
    IEnumerator timeCounting()
    {
        while (time >= -1)
        {
            time--;
            yield return n;
            loadCount();
            if (time == -1)
            {
                timecount.gameObject.SetActive(false);
                Tool.isStart = true;//倒计时完游戏启动
                // Reset to 3 here as well as in OnEnable, because time is static and read by other
                // objects.
                time = 3;//倒计时复位
                yield break;
            }

        }
    }
    void loadCount()
    {
        switch (time)
        {
            case 2: timecount.sprite = Resources.Load<Sprite>("FightUsing/2@2x"); break;
            case 1: timecount.sprite = Resources.Load<Sprite>("FightUsing/1@2x"); break;
            case 0: timecount.sprite = Resources.Load<Sprite>("FightUsing/Start"); break;
        }
        timecount.SetNativeSize();
    }

    void OnDisable()
    {
        StopCoroutine(handTips());
        // The counter is re-shown on disable so that the next OnEnable starts with it visible
        // after timeCounting hid it.
        timecount.gameObject.SetActive(true);
        timecount.SetNativeSize();
    }
    IEnumerator handTips()//手的协程
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // i starts at 1, so the first image shown is 2; after 10 it wraps back to 1, giving a
            // ten-frame loop at 0.1 s per frame.
            i++;
            if (i > 10)//i是图片，这只循坏图片
            {
                i = 1;
            }
            handImage.sprite = Resources.Load<Sprite>("HandTips/" + i.ToString());
            handImage.SetNativeSize();
        }
    }
    //复活功能
    public void resurclick()
    {
        resur();
        // PlayerCntroller.OnTriggerExit2D reads this flag, so a second fall off the stage shows
        // the lose panel instead of the revive offer.
        Tool.isUseResuger = true;//本回合复活已用
        Player.GetComponent<PlayerCntroller>().Resurobject.SetActive(false);
        // Undoes the Time.timeScale = 0 that was set when the player left the stage.
        Time.timeScale = 1;
    }
    void resur()//复活
    {
        Player.GetComponent<Character>().isDead = true;//死亡enter等于true
        Player.transform.position = new Vector3(0.1f, -4.6f, -1);//缩小完回到两星描点的位置
        Player.transform.rotation = Quaternion.Euler(Vector3.up);//方向恢复正常
    }
}
