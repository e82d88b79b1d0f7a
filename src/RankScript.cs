/*
 * Drives a ranking panel. On enable it shows the current grade's sprite, highlights that grade's
 * entry under Rank, and spells the value of Tool.GetDataInt as up to five digit images under
 * starManage. Clicking a grade whose threshold is above that value hides the star digits for one
 * second and shows the threshold in a 3-, 4- or 5-slot tip instead. Digit sprites load from
 * Resources as SpritePath plus the digit plus "@3x", so the digit 7 loads "Ranking/7@3x".
 * OnDisable undoes the digit, tip and highlight changes that OnEnable and Click make.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankScript : MonoBehaviour
{
    /// <summary>
    /// Resources folder prefix shared by the grade sprite and every digit sprite this class loads.
    /// </summary>
    private string SpritePath = "Ranking/";
    /// <summary>
    /// Receives the sprite named after the current grade, for example "Ranking/Gold_One".
    /// </summary>
    public Image grade;

    /// <summary>
    /// Root of the star digit display. show hides it while a tip is up, and Click treats it being
    /// hidden as a sign that a tip is still running.
    /// </summary>
    public GameObject star;

    /// <summary>
    /// show finds the tip to activate by name (Three_tip, Four_tip, Five_tip) but writes digits
    /// through Show_three, Show_four and Show_five, so those fields must hold the objects with
    /// those names. Show_one and Show_two are only ever switched off.
    /// </summary>
    public GameObject Show_one;
    public GameObject Show_two;
    public GameObject Show_three;
    public GameObject Show_four;
    public GameObject Show_five;

    /// <summary>
    /// Holds one child per grade, named as Tool.GetDataString returns it, each with an "Image"
    /// child whose colour marks the current grade.
    /// </summary>
    public GameObject Rank;

    /// <summary>
    /// One-second delay reused by every show call.
    /// </summary>
    private WaitForSeconds WaitForSeconds = new WaitForSeconds(1);

    /// <summary>
    /// Filled in Start with the five tips; show and OnDisable walk it to switch tips off.
    /// </summary>
    private List<GameObject> showList = new List<GameObject>();

    /// <summary>
    /// Must have children named One to Five and a GridLayoutGroup.
    /// </summary>
    public GameObject starManage;

    /// <summary>
    /// Index 0 holds Five and index 4 holds One, so gameObjects[4] in setFalse is the ones digit
    /// and gameObjects[0] the ten-thousands digit.
    /// </summary>
    private List<GameObject> StarList = new List<GameObject>();

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so the first OnEnable sees both
    /// lists empty. Its loop does nothing, and setFalse only indexes StarList after its wait, by
    /// which time Start has run.
    /// </summary>
    private void Start()
    {
        showList.Add(Show_one);
        showList.Add(Show_two);
        showList.Add(Show_three);
        showList.Add(Show_four);
        showList.Add(Show_five);

        // Transform.Find returns null for a missing child and .gameObject on it throws, so all
        // five names must exist under starManage.
        GameObject one = starManage.transform.Find("One").gameObject;
        GameObject two = starManage.transform.Find("Two").gameObject;
        GameObject three = starManage.transform.Find("Three").gameObject;
        GameObject four = starManage.transform.Find("Four").gameObject;
        GameObject five = starManage.transform.Find("Five").gameObject;

        // This reverse order is what the setFalse indexes depend on; reordering these Add calls
        // shifts every digit.
        StarList.Add(five);
        StarList.Add(four);
        StarList.Add(three);
        StarList.Add(two);
        StarList.Add(one);
    }

    /// <summary>
    /// Resets every digit to active and turns the grid back on, so setFalse starts from a full row
    /// before it hides the unused digits and turns the grid off.
    /// </summary>
    private void OnEnable()
    {
        GradeShow();
        foreach (GameObject obj in StarList)
        {
            obj.SetActive(true);
        }
        // An enabled GridLayoutGroup drives its children's sizes, which is why setFalse disables
        // it again before calling SetNativeSize.
        starManage.GetComponent<GridLayoutGroup>().enabled = true;  
        StarShow();
        // If the object was deactivated while show was waiting, that coroutine is stopped and
        // never restores star; this turns it back on.
        star.SetActive(true);
    }

    /// <summary>
    /// Reads the clicked grade from the parent of the currently selected object, so the button must
    /// sit directly under an object named after a grade.
    /// </summary>
    public void Click()
    {
        GameObject currentSelectObject = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        int gradeStarNumber = Tool.GetDataInt();
        string currentGrade = Tool.GetDataString();

        // Clicking the current grade shows nothing.
        if (currentSelectObject.transform.parent.name == currentGrade)
        {
            return;
        }
        // Names not in the switch keep 0 and so never pass the check below for a non-negative
        // count.
        int clickGradeStarNumber = 0;
        switch (currentSelectObject.transform.parent.name)
        {
            case "Bronze_Two":
                clickGradeStarNumber = 200;
                break;
            case "Silver_One":
                clickGradeStarNumber = 400;
                break;
            case "Silver_Two":
                clickGradeStarNumber = 700;
                break;
            case "Gold_One":
                clickGradeStarNumber = 1200;
                break;
            case "Gold_Two":
                clickGradeStarNumber = 1800;
                break;
            case "Platinum_One":
                clickGradeStarNumber = 2500;
                break;
            case "Platinum_Two":
                clickGradeStarNumber = 3500;
                break;
            case "Master_One":
                clickGradeStarNumber = 5000;
                break;
            case "Master_Two":
                clickGradeStarNumber = 7000;
                break;
            case "Challenger_One":
                clickGradeStarNumber = 10000;
                break;
            case "Challenger_Two":
                clickGradeStarNumber = 25000;
                break;
        }
        // Only thresholds above the count show a tip. With a count of 900, Gold_One gives 1200 >
        // 900 and show(1200) fills the four-slot tip with 1, 2, 0, 0; with a count of 1500 nothing
        // is shown.
        if (clickGradeStarNumber > gradeStarNumber)
        {
            // In this class only show hides star, between its start and its one-second restore.
            // Stopping that coroutine keeps it from hiding the tip a new call reuses;
            // StopAllCoroutines also stops any pending setFalse.
            if (!star.activeSelf)
            {
                StopAllCoroutines();
            }
            // show picks the tip with 3, 4 or 5 digit slots by whether the number is below 1000,
            // 10000 or 100000.
            StartCoroutine(show(clickGradeStarNumber));
        }
    }
    /// <summary>
    /// Hides the star digits, activates the tip sized for number's digit count, writes each digit
    /// sprite, waits one second and then swaps back. Only values below 100000 match a branch.
    /// </summary>
    public IEnumerator show(int number)
    {
        star.SetActive(false);
        GameObject showObject = null;//要显示的
        // Needs below 1000 go through this three-digit tip, so 200 shows as 2, 0, 0, and a
        // value like 50 would show a leading 0.
        if (number / 1000 == 0)
        {
            // Only the tip named Three_tip stays active; the rest of showList, Show_one and
            // Show_two included, is switched off.
            foreach (GameObject obj in showList)
            {
                if (obj.name != "Three_tip")
                {
                    obj.SetActive(false);
                }   
                else
                {
                    obj.SetActive(true);
                    showObject = obj;
                }
            }

            Transform One = Show_three.transform.Find("num_One");
            Transform Two = Show_three.transform.Find("num_Two");
            Transform Three = Show_three.transform.Find("num_Three");

            // Digits are split with / and %: for 700, 700 % 100 % 10 = 0, 700 % 100 / 10 = 0 and
            // 700 / 100 = 7.
            Three.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number %100 % 10 + "@3x");//个位数
            Two.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 100  /10 + "@3x");//十位数
            One.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number / 100 + "@3x");//百位数

            // SetNativeSize after the sprite change sizes each slot to its own digit sprite.
            One.gameObject.GetComponent<Image>().SetNativeSize();
            Two.gameObject.GetComponent<Image>().SetNativeSize();
            Three.gameObject.GetComponent<Image>().SetNativeSize();

        }
        else if (number / 10000 == 0)
        {
            foreach (GameObject obj in showList)
            {
                if (obj.name != "Four_tip")
                {
                    obj.SetActive(false);
                }
                else
                {
                    obj.SetActive(true);
                    showObject = obj;
                }
            }

            Transform One = Show_four.transform.Find("num_One");
            Transform Two = Show_four.transform.Find("num_Two");
            Transform Three = Show_four.transform.Find("num_Three");
            Transform Four = Show_four.transform.Find("num_Four");

            // For 1800: 1800 % 1000 % 100 % 10 = 0, 1800 % 1000 % 100 / 10 = 0, 1800 % 1000 / 100
            // = 8 and 1800 / 1000 = 1, giving 1, 8, 0, 0 across num_One to num_Four.
            Four.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 1000 % 100 % 10 + "@3x");//个位数
            Three.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 1000 % 100 / 10 + "@3x");//十位数
            Two.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 1000 / 100 + "@3x");//百位数
            One.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number / 1000 + "@3x");//千位数

            One.gameObject.GetComponent<Image>().SetNativeSize();
            Two.gameObject.GetComponent<Image>().SetNativeSize();
            Three.gameObject.GetComponent<Image>().SetNativeSize();
            Four.gameObject.GetComponent<Image>().SetNativeSize();

        }
        else if (number / 100000 == 0)
        {
            foreach (GameObject obj in showList)
            {
                if (obj.name != "Five_tip")
                {
                    obj.SetActive(false);
                }
                else
                {
                    obj.SetActive(true);
                    showObject = obj;
                }
            }

            Transform One = Show_five.transform.Find("num_One");
            Transform Two = Show_five.transform.Find("num_Two");
            Transform Three = Show_five.transform.Find("num_Three");
            Transform Four = Show_five.transform.Find("num_Four");
            Transform Five = Show_five.transform.Find("num_Five");

            // For 25000, num_One to num_Five get 2, 5, 0, 0, 0. The leading % 10000 drops the
            // ten-thousands before each lower digit is taken.
            Five.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 10000 % 1000 % 100 % 10 + "@3x");
            Four.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 10000 % 1000 % 100 / 10 + "@3x");
            Three.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 10000 % 1000 / 100 + "@3x");
            Two.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number % 10000 / 1000 + "@3x");
            One.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + number / 10000 + "@3x");

            One.gameObject.GetComponent<Image>().SetNativeSize();
            Two.gameObject.GetComponent<Image>().SetNativeSize();
            Three.gameObject.GetComponent<Image>().SetNativeSize();
            Four.gameObject.GetComponent<Image>().SetNativeSize();
            Five.gameObject.GetComponent<Image>().SetNativeSize();
        }
        // The tip stays up for one second. A newer Click may stop this coroutine before it
        // resumes.
        yield return WaitForSeconds;
        star.SetActive(true);
        showObject.SetActive(false);
    }

    /// <summary>
    /// Loads the grade sprite named by Tool.GetDataString and makes that grade's entry under Rank
    /// opaque white. OnDisable clears the entry it finds from the grade stored at that later point.
    /// </summary>
    public void GradeShow()
    {
        string currentGrade = Tool.GetDataString();
        grade.sprite = Resources.Load<Sprite>(SpritePath + currentGrade);
        grade.SetNativeSize();
        Rank.transform.Find(currentGrade).Find("Image").GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Starts setFalse with the current count. The local star shadows the star field and is only
    /// the number.
    /// </summary>
    public void StarShow()
    {
        int star = Tool.GetDataInt();
        StartCoroutine(setFalse(StarList, star));
    }

    /// <summary>
    /// Leaves every digit active and every tip hidden, so the next OnEnable and setFalse begin from
    /// the same state. Also sets the current grade's highlight to alpha 0.
    /// </summary>
    private void OnDisable()
    {
        foreach (GameObject obj in StarList)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in showList)
        {
            if (obj.activeSelf)
            {
                obj.SetActive(false);
            }
        }
        Rank.transform.Find(Tool.GetDataString()).Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }

    /// <summary>
    /// Delay before setFalse touches StarList; it moves the digit changes to a later frame, after
    /// Start has filled the list.
    /// </summary>
    private WaitForSeconds seconds = new WaitForSeconds(0.021f);
    /// <summary>
    /// Chooses how many of the five digits are active from starNumber's digit count, writes each
    /// digit's sprite, then turns the grid off and resizes the active digits. It reads both
    /// gameObjects and StarList, which are the same list in StarShow's call. Values from 0 to 99999
    /// match a branch.
    /// </summary>
    private IEnumerator setFalse(List<GameObject> gameObjects, int starNumber)
    {
        Debug.Log("setfalse");
        Debug.Log(starNumber);
        yield return seconds;
        // One digit: only the object named One stays on, and a count of 7 loads "Ranking/7@3x"
        // into it.
        if (starNumber / 10 == 0)
        {
            GameObject gameObject = null;
            for (int i = 0; i < StarList.Count; i++)
            {
                if (StarList[i].name == "One")
                {
                    StarList[i].SetActive(true);
                    gameObject = StarList[i];
                }
                else
                {
                    StarList[i].SetActive(false);

                }
            }
            gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber.ToString() + "@3x");
        }
        else if (starNumber / 100 == 0)
        {
            for (int i = 0; i < StarList.Count; i++)
            {
                if (StarList[i].name == "One" || StarList[i].name == "Two")
                {
                    StarList[i].SetActive(true);
                }
                else
                {
                    StarList[i].SetActive(false);
                }
            }
            // For 47, One gets 47 % 10 = 7 and Two gets 47 / 10 = 4.
            gameObjects[4].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 10 + "@3x");
            gameObjects[3].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber / 10 + "@3x");
        }
        else if (starNumber / 1000 == 0)
        {
            foreach (GameObject gameobject in StarList)
            {
                if (gameobject.name == "Four" || gameobject.name == "Five")
                {
                    gameobject.SetActive(false);
                }
                else
                {
                    gameobject.SetActive(true);
                }
            }
            // For 305, One gets 5, Two gets 305 / 10 % 10 = 0 and Three gets 305 / 100 = 3.
            gameObjects[4].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 100 % 10 + "@3x");
            gameObjects[3].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber / 10 % 10 + "@3x");
            gameObjects[2].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber / 100 + "@3x");
        }
        else if (starNumber / 10000 == 0)
        {
            foreach (GameObject gameobject in StarList)
            {
                if (gameobject.name == "Five")
                {
                    gameobject.SetActive(false);
                }
                else
                {
                    gameobject.SetActive(true);
                }
            }
            // For 4096, One gets 6, Two 9, Three 0 and Four 4; only Five is off.
            gameObjects[4].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 1000 % 100 % 10 + "@3x");
            gameObjects[3].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 1000 % 100 / 10 + "@3x");
            gameObjects[2].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 1000 / 100 + "@3x");
            gameObjects[1].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber / 1000 + "@3x");
        }
        else if (starNumber / 100000 == 0)
        {
            foreach (GameObject gameobject in StarList)
            {
                    gameobject.SetActive(true);
            }
            // All five digits are on. 25000 gives Five 2, Four 5 and 0 for the rest.
            gameObjects[4].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 10000 % 1000 % 100 % 10 + "@3x");
            gameObjects[3].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 10000 % 1000 % 100 / 10 + "@3x");
            gameObjects[2].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 10000 % 1000 / 100 + "@3x");
            gameObjects[1].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber % 10000 / 1000 + "@3x");
            gameObjects[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(SpritePath + starNumber / 10000 + "@3x");
        }

        // With the grid off it no longer drives the children's sizes, so SetNativeSize below can
        // size each active digit to its sprite.
        starManage.GetComponent<GridLayoutGroup>().enabled = false;

        foreach (GameObject go in StarList)
        {
            if (go.activeSelf)
            {
                go.GetComponent<Image>().SetNativeSize();
            }
        }
    }
}
