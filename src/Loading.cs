/*
 * Simulates a loading screen that fills a progress bar toward 10 players while activating nine
 * opponent clones at map anchor points. OnEnable draws nine distinct random ids into Tool.intList,
 * which NameFllow later reads to pick name sprites. It then resets the local player, loads the
 * anchors for the saved map and starts preLoad. preLoad runs three Load bursts of random size and
 * length, then switches to the game screen through canvasManagement. OnDisable stops the
 * coroutines and clears the id list, so each run draws fresh ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Loading : MonoBehaviour {
    //游戏玩家个数
    private int a, b;
    private float x, y, z;
    //生成玩家克隆
    public GameObject OtherPlayers;
    public Image slider;
    public Image playerNumber;
    public GameObject OtherPlayerName;//玩家的名字
    public GameObject player;//玩家的物体
    private List<GameObject> playerList = new List<GameObject>();
    private List<GameObject> nameList = new List<GameObject>();
    private int intnumber;
    private int playerNum = 1;
    public CanvasManagement canvasManagement;//切换游戏界面功能函数
    private Vector2 vec = new Vector2();
    void Awake()
    {
        Tool.CreateList(OtherPlayers, playerList);
        Tool.CreateList(OtherPlayerName, nameList);
    }
    void OnEnable()
    {
        // When a duplicate is drawn, i is decremented to retry that slot. Random.Range with ints
        // excludes the upper bound, so the ids run from 1 to 106.
        for (int i = 0; i < 9; i++)//生成另外玩家的编码
        {
            intnumber = Random.Range(1, 107);
            if (Tool.intList.Contains(intnumber))
            {
                i--;
            }
            else
            {
                Tool.intList.Add(intnumber);
            }
        }
        slider.fillAmount = 0.1f;//进度条赋值
        player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Character/One/" + Tool.skinCode);//使用哪个自己的图片	
        //玩家转圈
        player.transform.eulerAngles = new Vector3(0, 0, 180);
        player.GetComponent<Character>().enabled = true;
        Camera.main.GetComponent<CameraFllow>().enabled = true;
        playerNum = 1;
        Time.timeScale = 1;
        //一种随机加载方式不一定能玩家刚开始点开准备去生成，需要一个随机个数
        a = Random.Range(2, 8);
        b = Random.Range(a + 1, 10);
        //玩家生成的速度不一样
        x = Random.Range(0.3f, 0.9f);
        y = Random.Range(0.3f, 0.9f);
        z = Random.Range(0.3f, 0.9f);
        //加载描点
        Tool.CreateList(PlayerPrefs.GetInt("map"));
        StartCoroutine(preLoad());
    }
    void OnDisable()
    {
        StopAllCoroutines();
        Tool.intList.Clear();//清空清单，链表
    }
    IEnumerator Load(int number, float time)//协程
    {
        for (int i = 0; i < number; i++)
        {
            //九个玩家生成+自己=10个
            if (playerNum <= 9)
            {
                CreatePlayer(playerNum - 1);
            }
            playerNum++;
            // Starting from 0.1, nine steps bring the bar to 1.0.
            slider.fillAmount += 0.1f;
            playerNumber.sprite = Resources.Load<Sprite>("Loading/" + playerNum + "-10");
            // Spreads a burst evenly over its time; for example, 3 players over 0.6 s gives 0.2 s
            // between them.
            yield return new WaitForSeconds(time / number);
        }
    }//加载中的协程

    IEnumerator preLoad()
    {
        StartCoroutine(Load(a, x));//第一次加速
        // Each wait equals the running burst's duration, so the bursts run one after another.
        yield return new WaitForSeconds(x);
        StartCoroutine(Load(b - a, y));//第二次加速
        yield return new WaitForSeconds(y);
        StartCoroutine(Load(10 - b - 1, z));//第三次加速,0.1用于设置隐藏的属性
        yield return new WaitForSeconds(z + 0.1f);
        canvasManagement.LoadingToGame();//加载完跳转到游戏
    }
    void CreatePlayer(int j)//传入id，玩家10个，从0开始，从这里创建玩家
    {
        // Tool.map is filled by the Tool.CreateList(int) call in OnEnable, which must run before
        // any clone is placed.
        playerList[j].transform.position = Tool.map[j];
        playerList[j].transform.rotation = Quaternion.Euler(0, 0, 180);
        playerList[j].SetActive(true);
        vec.x = playerList[j].transform.position.x;//创建文本名字
        // The name label sits 0.7 units above the clone.
        vec.y = playerList[j].transform.position.y + 0.7f;
        nameList[j].transform.position = vec;
        nameList[j].SetActive(true);//激活其他玩家
    }
}
