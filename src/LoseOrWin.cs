/*
 * Shows the end-of-round result panel. On enable it pauses time, reads stars and kills from the
 * player controller and draws them with number sprites. Show also hands the star count to
 * Tool.SetDataInt. scoredoubleClick redraws the panel with doubled stars and sets
 * Tool.isDoubleScore, and OnDisable resets the panel for its next use.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoseOrWin : MonoBehaviour {
    public GameObject Score_One;
    public GameObject Score_Two;
    public GameObject player;
    public GameObject playbtn;
    public Image killImage;
    public GameObject doublebtn;
    private int star;
    private int kill;
    void OnEnable()
    {
        Time.timeScale = 0;
        // These locals hide the fields of the same name; the fields are filled by Show, which
        // scoredoubleClick later relies on.
        int kill = player.GetComponent<PlayerCntroller>().Kill;
        int star = player.GetComponent<PlayerCntroller>().Star;
        Debug.Log("enter");
        Show(star,kill);
        playbtn.GetComponent<Animator>().enabled = true;
    }
    public void Show(int star, int kill)
    {
        this.star = star;
        this.kill = kill;
        string NumberPath = "SettlementNumber/";
        // Star counts of 10 or more are split into two digit images, for example 27 into "2" and
        // "7".
        if (star < 10)
        {
            Score_One.GetComponent<Image>().sprite = Resources.Load<Sprite>(NumberPath + star.ToString()+"@2x");
        }
        else
        {
            Score_One.SetActive(false);
            Score_Two.SetActive(true);
            //对称图片
            Transform one, two;
            one = Score_Two.transform.Find("One");
            two = Score_Two.transform.Find("Two");
            one.GetComponent<Image>().sprite = Resources.Load<Sprite>(NumberPath + (star / 10).ToString() + "@2x");
            two.GetComponent<Image>().sprite = Resources.Load<Sprite>(NumberPath + (star % 10).ToString() + "@2x");
            one.GetComponent<Image>().SetNativeSize();
            two.GetComponent<Image>().SetNativeSize();
        }
        //杀的个数显示
        killImage.sprite = Resources.Load<Sprite>(NumberPath +kill+"@2x");
        killImage.SetNativeSize();
        // When doubled, Show receives star*2, so star/2 passes the original count: 15 doubled to
        // 30 passes 15 again.
        if (!Tool.isDoubleScore)
        {
            Tool.SetDataInt(star);
        }
        else
        {
            Tool.SetDataInt(star / 2);
        }
    }
    void OnDisable()
    {
        //关掉下次打开回到第一个数
        Score_One.SetActive(true);
        Score_Two.SetActive(false);
        // Clears the double flag so the next round's Show passes the full star count.
        Tool.isDoubleScore = false;
        doublebtn.GetComponent<Button>().interactable = true;
        gameObject.SetActive(false);
    }
    public void scoredoubleClick()
    {
        Tool.isDoubleScore = true;
        Show(star * 2, kill);
        // The button stays disabled until OnDisable, so the score can be doubled only once per
        // showing.
        doublebtn.GetComponent<Button>().interactable = false;
    }
}
