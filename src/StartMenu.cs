/*
 * Runs a start menu. It restores the saved player name, offers a once-per-day star button, and
 * shows the value of Tool.GetDataInt as up to three digit images, with a K suffix above 999. It
 * also lets the player step through skins. Show resets the digit row and starts setFalse, which
 * hides unused digits after a short wait, and OnDisable reactivates them. ChangeCharacterColor
 * decides whether the selected Tool.skinCode is playable from the win count, Tool.GetSkin and
 * Tool.proSkin, and sets the tint, lock image, trial button and play button to match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class StartMenu : MonoBehaviour
{
    public GameObject star;
    public Image LockImage;
    public Image gradeImage;
    public Button DailyStarBtn;
    public InputField inputField;
    /// <summary>
    /// Resources prefix for the digit sprites, the "K" sprite and the grade tier icons.
    /// </summary>
    private string path = "StartNumber/";
    /// <summary>
    /// Filled as One, Two, Three, so index 0 is the ones digit.
    /// </summary>
    private List<GameObject> StarList = new List<GameObject>();
    private WaitForSeconds seconds = new WaitForSeconds(0.03f);
    /// <summary>
    /// Day, month and year of the last daily-star claim, read from PlayerPrefs in Start.
    /// </summary>
    private int day;
    private int month;
    private int year;
    private DateTime dateTime;
    /// <summary>
    /// Hooked to inputField.onEndEdit in Start; saves the entered text under "name".
    /// </summary>
    public void End_Value(string inp)
    {
        PlayerPrefs.SetString("name", inp);
    }
    void Start()
    {
     
        if (PlayerPrefs.GetString("name") != null)
        {
            inputField.text = PlayerPrefs.GetString("name");
        }
        inputField.onEndEdit.AddListener(End_Value);
      
        dateTime = DateTime.Now;
        day = PlayerPrefs.GetInt("day",0);
        month = PlayerPrefs.GetInt("month",0);
        year = PlayerPrefs.GetInt("year",0);
        // Any of day, month or year above the stored value enables the button. A claim on day 20
        // becomes available again on day 3 of the next month, because the month is greater. With
        // nothing stored, all three read 0 and the button starts enabled.
        if (dateTime.Day > day || dateTime.Month > month  || dateTime.Year > year)
        {
            DailyStarBtn.interactable = true;
        }
        else
        {
            DailyStarBtn.interactable = false;
        }
        // Every Start resets the selected skin to Red.
        Tool.skinCode = Skin.Red;
        GameObject one = star.transform.Find("One").gameObject;
        GameObject two = star.transform.Find("Two").gameObject;
        GameObject three = star.transform.Find("Three").gameObject;
        StarList.Add(one);
        StarList.Add(two);
        StarList.Add(three);
    }

    /// <summary>
    /// Passes 100 to Tool.SetDataInt and refreshes the digits. It stores today's day, month and
    /// year so the Start check keeps the button disabled until a later day.
    /// </summary>
    public void DailyStarClick()
    {
        Tool.SetDataInt(100);
        Show();
        DailyStarBtn.interactable = false;
        PlayerPrefs.SetInt("day", dateTime.Day);
        PlayerPrefs.SetInt("month", dateTime.Month);
        PlayerPrefs.SetInt("year", dateTime.Year);
    }
    private void OnEnable()
    {
        // setFalse waits on WaitForSeconds, which runs on scaled time and never finishes while
        // timeScale is 0.
        Time.timeScale = 1;
        Show();
        // wincount is read first, so the colour check on enable uses the stored wins.
        wincount = PlayerPrefs.GetInt("win", 0);
        ChangeCharacterColor();
    }
    /// <summary>
    /// All three digits are reactivated first, because setFalse only switches digits off. The icon
    /// comes from the grade's tier, so "Gold_One" loads "StartNumber/Gold".
    /// </summary>
    public void Show()
    {
        int star = Tool.GetDataInt();
        foreach (GameObject obj in StarList)
        {
            obj.SetActive(true);
        }
        this.star.GetComponent<GridLayoutGroup>().enabled = true;
        StartCoroutine(setFalse(StarList, star));

        string[] strings = Tool.GetDataString().Split('_');
        icon.sprite = Resources.Load<Sprite>(path + strings[0]);
        icon.SetNativeSize();
    }

    /// <summary>
    /// Waits 0.03 s, which on the first enable also lets Start fill StarList, then writes digits by
    /// value range.
    /// </summary>
    private IEnumerator setFalse(List<GameObject> gameObjects, int starNumber)
    {
        yield return seconds;
        if (starNumber / 10 == 0)
        {
            gameObjects[2].SetActive(false);
            gameObjects[1].SetActive(false);
            gameObjects[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber.ToString() + "@2x");
        }
        else if (starNumber / 100 == 0)
        {
            gameObjects[2].SetActive(false);
            // For 47, index 0 gets 7 and index 1 gets 4.
            gameObjects[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber % 10 + "@2x");
            gameObjects[1].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber / 10 + "@2x");
        }
        else if (starNumber / 1000 == 0)
        {
            // For 305, indexes 0, 1 and 2 get 5, 0 and 3.
            gameObjects[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber % 100 % 10 + "@2x");
            gameObjects[1].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber / 10 % 10 + "@2x");
            gameObjects[2].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber / 100 + "@2x");
        }
        else if (starNumber / 10000 == 0)
        {
            // Four digits show only the thousands and a K: 4500 puts 4 in index 1 and the K sprite
            // in index 0, and the hundreds are dropped.
            gameObjects[2].SetActive(false);
            gameObjects[1].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber / 1000 + "@2x");
            gameObjects[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "K@2x");
        }
        else if (starNumber / 100000 == 0)
        {
            // Five digits: for 25000, index 2 gets 2, index 1 gets 25000 / 1000 % 10 = 5, and
            // index 0 gets K.
            gameObjects[1].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber / 1000 % 10 + "@2x");
            gameObjects[2].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + starNumber / 10000 + "@2x");
            gameObjects[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "K@2x");
        }

        star.GetComponent<GridLayoutGroup>().enabled = false;

        foreach (GameObject go in StarList)
        {
            if (go.activeSelf)
            {
                go.GetComponent<Image>().SetNativeSize();
            }
        }
    }

    /// <summary>
    /// Steps to the next skin; Reset inside ChangeCharacterColor wraps past Yellow back to Red.
    /// </summary>
    public void button_right()
    {
        Tool.skinCode += 1;
        if (Tool.isShake)
        {
            Handheld.Vibrate();
        }
        ChangeCharacterColor();
    }

    /// <summary>
    /// Steps to the previous skin; going below Red wraps to Yellow.
    /// </summary>
    public void button_left()
    {
        Tool.skinCode -= 1;
        if (Tool.isShake)
        {
            Handheld.Vibrate();
        }
        ChangeCharacterColor();
    }

    /// <summary>
    /// Reset runs first, so the sprite load and every check see an in-range skin. The win checks
    /// return before Tool.GetSkin is consulted: 10 wins make Purple playable, and 20 make Yellow
    /// playable too, whatever GetSkin returns.
    /// </summary>
    public void ChangeCharacterColor()//改变人物颜色
    {
        Reset();
        string path = "Character/Three/";
        changeImage = Resources.Load<Sprite>(path + Tool.SkinToString(Tool.skinCode));
        Character.GetComponent<SpriteRenderer>().sprite = changeImage;

        if (wincount >= 10)
        {
            if (Tool.skinCode == Skin.Purple)
            {
                playBtn.interactable = true;
                probation.SetActive(false);
                LockImage.sprite = Resources.Load<Sprite>("Lock/Choose");
                Character.GetComponent<SpriteRenderer>().color = Color.white;
                LockImage.SetNativeSize();
                return;
            }
            if (wincount >= 20)
            {
                if (Tool.skinCode == Skin.Yellow)
                {
                    playBtn.interactable = true;
                    probation.SetActive(false);
                    LockImage.sprite = Resources.Load<Sprite>("Lock/Choose");
                    Character.GetComponent<SpriteRenderer>().color = Color.white;
                    LockImage.SetNativeSize();
                    return;
                }
            }
        }

        // A GetSkin result of 0 leads to the grey tint and disabled play, unless the skin is the
        // one stored by ProbationClick. While proSkin is Red the trial button is offered. Once
        // another skin is stored there, only that skin is playable and the trial button stays
        // hidden for the others.
        if (Tool.GetSkin(Tool.skinCode) == 0)
        {
            if (Tool.proSkin == Skin.Red)
            {
                probation.SetActive(true);
            }
            else
            {
                if (Tool.skinCode == Tool.proSkin)
                {
                    playBtn.interactable = true;
                    Character.GetComponent<SpriteRenderer>().color = Color.white;
                    GetLockImage();
                    return;
                }
                else
                {
                    probation.SetActive(false);
                }
            }

            // 0.6 on each colour channel greys the sprite while keeping it opaque.
            Character.GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
            GetLockImage();
            playBtn.interactable = false;
        }
        else
        {
            probation.SetActive(false);
            LockImage.sprite = Resources.Load<Sprite>("Lock/Choose");
            LockImage.SetNativeSize();
            Character.GetComponent<SpriteRenderer>().color = Color.white;
            playBtn.interactable = true;
        }
    }
    /// <summary>
    /// Wraps skinCode into the Red to Yellow range, so Red and Yellow must be the ends of the
    /// values the arrows step through. One step past either end lands on the other.
    /// </summary>
    public void Reset()
    {
        if (Tool.skinCode < Skin.Red)
        {
            Tool.skinCode = Skin.Yellow;
        }
        else if (Tool.skinCode > Skin.Yellow)
        {
            Tool.skinCode = Skin.Red;
        }
    }
    public Image icon;
    public Button playBtn;
    public GameObject Character;
    public GameObject probation;

    /// <summary>
    /// Makes the shown skin the trial skin that ChangeCharacterColor checks, and makes it playable
    /// at once.
    /// </summary>
    public void ProbationClick()//试用按钮点击
    {
        Tool.proSkin = Tool.skinCode;
        Character.GetComponent<SpriteRenderer>().color = Color.white;
        probation.SetActive(false);
        playBtn.interactable = true;
    }

    private Sprite changeImage;
    /// <summary>
    /// Loads the lock sprite named after the requirement for the selected skin. A skin with no
    /// case, such as Red, keeps the previous sprite, though it is still resized.
    /// </summary>
    private void GetLockImage()
    {
        string path = "Lock/";
        switch (Tool.skinCode)
        {
            case Skin.Blue:
                LockImage.sprite = Resources.Load<Sprite>(path + "Silver");
                break;
            case Skin.Cyan:
                LockImage.sprite = Resources.Load<Sprite>(path + "Gold");
                break;
            case Skin.Green:
                LockImage.sprite = Resources.Load<Sprite>(path + "Platinum");
                break;
            case Skin.LightBule:
                LockImage.sprite = Resources.Load<Sprite>(path + "Master");
                break;
            case Skin.Orange:
                LockImage.sprite = Resources.Load<Sprite>(path + "Challenger");
                break;
            case Skin.Purple:
                LockImage.sprite = Resources.Load<Sprite>(path + "Win10");
                break;
            case Skin.Yellow:
                LockImage.sprite = Resources.Load<Sprite>(path + "Win20");
                break;

        }
        LockImage.SetNativeSize();

    }
    /// <summary>
    /// Read from PlayerPrefs "win" only in OnEnable, so the skin checks use the value read when the
    /// menu was last enabled.
    /// </summary>
    private int wincount;
    private string ClickObject;
    private GameObject ClickGameObject;
    /// <summary>
    /// Leaves all digits active so the next Show starts from a full row.
    /// </summary>
    private void OnDisable()
    {
        foreach (GameObject obj in StarList)
        {
            obj.SetActive(true);
        }
    }
}
