using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// The round's shared state, the stored settings, stars and skins, and the helpers the scripts share.
/// </summary>
public static class Tool
{
    public static bool isStart;//回合开始
    public static bool isUseResuger;//本回合已复活
    public static bool isDoubleScore;
    public static Skin skinCode;//选中的皮肤
    public static Skin proSkin;//试用的皮肤，Red表示没有
    public static List<int> intList = new List<int>();//九个对手的名字编码
    public static List<Vector2> map = new List<Vector2>();//出生点
    public static List<Vector2> MovePointList = new List<Vector2>();//游走点

    public static bool isShake//震动，默认开
    {
        get { return PlayerPrefs.GetInt("shake", 1) == 1; }
        set { PlayerPrefs.SetInt("shake", value ? 1 : 0); }
    }

    public static bool SoundOn//声音，默认开
    {
        get { return PlayerPrefs.GetInt("sound", 1) == 1; }
        set { PlayerPrefs.SetInt("sound", value ? 1 : 0); }
    }

    public static void CreateList(GameObject parent, List<GameObject> list)
    {
        foreach (Transform child in parent.transform)
        {
            list.Add(child.gameObject);
        }
    }

    public static void CreateList(GameObject parent, List<Vector2> list)
    {
        foreach (Transform child in parent.transform)
        {
            list.Add(child.position);
        }
    }

    /// <summary>
    /// Refills Tool.map with the anchor points of that map, the same ones MapControl.ShowMap reads.
    /// </summary>
    public static void CreateList(int map)
    {
        Tool.map.Clear();
        CreateList(MapControl.mapList[map].transform.Find("point").gameObject, Tool.map);
    }

    public static int GetDataInt()//星星总数
    {
        return PlayerPrefs.GetInt("star", 0);
    }

    public static void SetDataInt(int star)//加星星
    {
        PlayerPrefs.SetInt("star", GetDataInt() + star);
    }

    static readonly string[] ranks = { "Bronze_One", "Bronze_Two", "Silver_One", "Silver_Two", "Gold_One", "Gold_Two", "Platinum_One", "Platinum_Two", "Master_One", "Master_Two", "Challenger_One", "Challenger_Two" };
    static readonly int[] rankStars = { 0, 200, 400, 700, 1200, 1800, 2500, 3500, 5000, 7000, 10000, 25000 };

    public static string GetDataString()//段位
    {
        int star = GetDataInt();
        int i = rankStars.Length - 1;
        while (star < rankStars[i])
        {
            i--;
        }
        return ranks[i];
    }

    public static void SetSkin(Skin skin)
    {
        PlayerPrefs.SetInt(skin.ToString(), 1);
    }

    /// <summary>
    /// 0 while the skin is locked: the rank skins open at their tier, Purple and Yellow once won.
    /// </summary>
    public static int GetSkin(Skin skin)
    {
        switch (skin)
        {
            case Skin.Red: return 1;
            case Skin.Purple:
            case Skin.Yellow: return PlayerPrefs.GetInt(skin.ToString(), 0);
        }
        // Blue opens at Silver (ranks[2]), each next skin two ranks higher.
        return GetDataInt() >= rankStars[2 * (int)skin] ? 1 : 0;
    }

    public static Skin RandomSkin()
    {
        return (Skin)Random.Range(0, 8);
    }

    public static string SkinToString(Skin skin)
    {
        return skin.ToString();
    }

    static readonly string[] sizes = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

    public static string SizeToString(int size)//"One/"到"Nine/"
    {
        return sizes[size - 1] + "/";
    }
}
