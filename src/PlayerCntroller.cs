/*
 * Controls the player character. Swipe gestures set the movement direction and rotation, and
 * Update drives the velocity while Tool.isStart and isControl hold. Update also detects a win once
 * this is the only object left tagged "Player". Growth from collisions adds stars, refreshes the
 * HUD through onStartChange and widens the camera. Leaving the "stage" trigger pauses time and
 * shows the revive offer once per round, or otherwise the lose panel. OnEnable subscribes to
 * EasyTouch and resets the score and HUD, and OnDisable unsubscribes and clears Tool.isStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using HedgehogTeam.EasyTouch;
using UnityEngine.UI;
public class PlayerCntroller : Character {
    /// <summary>
    /// 玩家控制的方向
    /// </summary>
    public Vector2 movetowards = Vector2.up;
    private float speed = 2.5f;//玩家的速度
    public bool isControl = true;
    bool isEnter; //是否启动角色方向
    Vector2 startPosition = Vector2.zero;
    private AudioSource audioSource;
    public GameObject lose;
    public GameObject win;
    public GameObject Score_One;
    public GameObject Score_Two;
    public Image killImage;//显示杀的个数
    private int star;//杀人星星的个数
    private int kill;//杀人的个数
    public Transform arrowTransform;//箭头位置
    bool isRecord;
    public GameObject Resurobject;
    WaitForSeconds n = new WaitForSeconds(0.7f);

    void Awake()
    {
        // Cached in Awake so that OnEnable, which runs afterwards, can use arrowTransform and
        // audioSource.
        rigid = GetComponent<Rigidbody2D>();
        arrowTransform = transform.Find("Arrow");//找箭头的位置
        audioSource = GetComponent<AudioSource>();

    }
    void OnEnable()
    {
        // The arrow goes back to its starting offset because BecomeBigger shifts it for every
        // growth.
        arrowTransform.localPosition = new Vector3(0, -0.6f, 0);
        arrowTransform.gameObject.SetActive(true);
        // Paired with the unsubscribe in OnDisable so that a re-enable doesn't add the handlers
        // twice.
        EasyTouch.On_Swipe += EasyTouch_On_Swipe;
        EasyTouch.On_SwipeEnd += EasyTouch_On_SwipeEnd;
        Time.timeScale = 1;
        movetowards = Vector2.up;
        star = 0;
        kill = 0;
        string NumberPath = "Number/";
        Score_One.SetActive(true);
        Score_One.GetComponent<Image>().sprite = Resources.Load<Sprite>(NumberPath + star.ToString());
        Score_Two.SetActive(false);
        killImage.sprite = Resources.Load<Sprite>(NumberPath + kill);
        killImage.SetNativeSize();
        isControl = true;
        init();
        if (Tool.SoundOn == true)
        {
         
            audioSource.mute = false;
         
        }
        else
        {
            audioSource.mute = true;
        }
    }
    public override void init()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = Resources.Load<Sprite>(path + Tool.SizeToString(numsize) + Tool.skinCode);//根据不同size加载不同图片
        Skin = Tool.skinCode;
        base.init();
    }

    void EasyTouch_On_SwipeEnd(Gesture gesture)//结束滑动enter改为false，因为点击炸弹会调用handler导致disable
    {
        // Resetting isEnter makes the next swipe record a fresh start point.
        isEnter = false;

    }
    void OnDisable()
    {
        EasyTouch.On_Swipe -= EasyTouch_On_Swipe;
        EasyTouch.On_SwipeEnd -= EasyTouch_On_SwipeEnd;
        Tool.isStart = false;
        isRecord = false;
        disactive();
        if (arrowTransform != null)
        {
            arrowTransform.gameObject.SetActive(false);
        }

    }

    void Update()
    {

        if (Tool.isStart && isControl)//角色移动方向
        {
            // Velocity is set every frame from the unit direction, so the player moves at 2.5
            // units per second.
            rigid.velocity = movetowards * speed;
        }

        // Counts every object tagged "Player" each frame; the round is won when the one left is
        // this object.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
        if (objs.Length == 1 && objs[0].name == this.name)
        {
            //赢了
            win.SetActive(true);
            Tool.isStart = false;
            rigid.velocity = Vector2.zero;
            // isRecord makes a win count once; it is reset in OnDisable.
            if (!isRecord)
            {
                int count = PlayerPrefs.GetInt("win", 0);
                count++;
                // The counter stops at 20: a 21st win returns before saving.
                if (count > 20)
                {
                    return;
                }
                PlayerPrefs.SetInt("win", count);
                // The 10th win unlocks Purple and the 20th unlocks Yellow, each only if not
                // already owned.
                if (count >= 10 && PlayerPrefs.GetInt("Purple",0) == 0)
                {
                    Tool.SetSkin(Skin.Purple);
                }
                if (count >= 20 && PlayerPrefs.GetInt("Yellow", 0) == 0)
                {
                    Tool.SetSkin(Skin.Yellow);
                }
                isRecord = true;
            }
        }
    }
    public int Star//星星属性
    {
        get
        {
            return star;
        }
        set
        {
            star = value;
        }
    }

    public int Kill//杀人属性
    {
        get
        {
            return kill;
        }
        set
        {
            kill = value;
        }
    }

    //玩家控制的hendler
    void EasyTouch_On_Swipe(Gesture gesture)
    {
        // The start point is fixed at the first Swipe event of a gesture, so the direction runs
        // from where the finger began, not from the last frame.
        if (!isEnter)//判断一下如果不为true，记录初始的方向
        {
            startPosition = gesture.startPosition; //手指起始位置
        }
        isEnter = true;
        Vector2 currentPos = gesture.position;//手势当前位置
        movetowards = (currentPos - startPosition).normalized;//赋值刚开始位置与实时位置的方向
        if (movetowards != Vector2.zero)
        {
            float angle; //角度 
            // Vector2.Angle is unsigned (0–180), so the sign is set by side: moving right (1,0)
            // gives -90, and adding 180 yields a rotation of 90.
            if (movetowards.x > 0)//精确点向量之间的角度
            {
                angle = -Vector2.Angle(Vector2.up, movetowards);
            }
            else
            {
                angle = Vector2.Angle(Vector2.up, movetowards);
            }
            transform.eulerAngles = new Vector3(0, 0, angle + 180);//旋转，让箭头指向移动的方向
        }
    }
    /// <summary>
    /// Called through SendMessage after Star changes. It redraws the star digits, for example 35 as
    /// "3" and "5", and counts one kill.
    /// </summary>
    public void onStartChange()
    {
        string NumberPath = "Number/";
        if (star < 10)
        {
            Score_One.GetComponent<Image>().sprite = Resources.Load<Sprite>(NumberPath + star.ToString());
        }
        else
        {
            Score_One.SetActive(false);
            Score_Two.SetActive(true);
            //对称图片
            Transform one, two;
            one = Score_Two.transform.Find("One");
            two = Score_Two.transform.Find("Two");
            one.GetComponent<Image>().sprite = Resources.Load<Sprite>(NumberPath + (star / 10).ToString());
            two.GetComponent<Image>().sprite = Resources.Load<Sprite>(NumberPath + (star % 10).ToString());
        }
        Kill++;
        killImage.sprite = Resources.Load<Sprite>(NumberPath + kill);
        killImage.SetNativeSize();
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "stage")
        {
            if (!Tool.isUseResuger)
            {
                Resurobject.SetActive(true);
            }
            else
            {
                lose.SetActive(true);
            }
            // Pauses the game; GameScene.resurclick sets the time scale back to 1.
            Time.timeScale = 0;
        }
    }
    void loadCount(int i, Image image)
    {
        switch (i)
        {
            case 1: image.sprite = Resources.Load<Sprite>("Resurgence/1"); break;
            case 2: image.sprite = Resources.Load<Sprite>("Resurgence/2"); break;
        }
        image.SetNativeSize();
    }
    /// <param name="n">角色改变的size</param>
    public void CaremaChange(int n)//摄像机变化
    {
        // The view widens by a fixed 0.2 for each growth.
        Camera.main.orthographicSize += 0.2f;
    }

    //获取子物体的碰撞
    void OnCollisionEnter2D(Collision2D collision)
    {
        EnterCollision(collision);
        // Stopping first restarts the sound from the beginning on every collision.
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.Play();//玩家碰撞音效
    }
    public override void EnterCollision(Collision2D collision)//碰撞的方法
    {
        if (!isControl)
        {
            StopCoroutine(c);
          
        }
        base.EnterCollision(collision); //角色撞到的大小
        if (Tool.isShake)//是否开启震动
        {
            Handheld.Vibrate();
        }
    }
   public override  IEnumerator LoseController()//角色撞到停止方向控制
    {
        // While control is off, Update stops setting the velocity, so collision physics moves the
        // player until waitForSeconds has passed.
        GetComponent<PlayerCntroller>().isControl = false;
        yield return waitForSeconds;
        GetComponent<PlayerCntroller>().isControl = true;
    }
    public override void BecomeBigger(int colliderSize)
    {
        base.BecomeBigger(colliderSize);
        // For example, colliderSize 2 adds 10 stars.
        Star += (5 * colliderSize);//变大后添加加分功能
        gameObject.SendMessage("onStartChange"); //IOS环境中没有dll库在代码中找不到函数，只能通过gameobject的safor方式，能找到函数
        SendMessage("CaremaChange", numsize);
        // The arrow offset drops by 0.1 per size unit; from the -0.6 set in OnEnable, size 2 gives
        // -0.8.
        arrowTransform.localPosition -= new Vector3(0, 0.1f * colliderSize, 0);//变大后箭头往上移动
    }
}
