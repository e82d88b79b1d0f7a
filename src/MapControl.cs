/*
 * Keeps one map active at a time and remembers the choice under the PlayerPrefs key "map". ShowMap
 * turns off the previous map, clears Tool.MovePointList and refills it from the chosen map's
 * "point" child.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MapControl : MonoBehaviour {
    public GameObject map;
    public static List<GameObject> mapList = new List<GameObject>();
    int i;
    private static int lastone;
    void Awake()
    {
        // -1 marks that no map has been shown yet, so ShowMap has nothing to turn off.
        lastone = -1;
        Tool.CreateList(map, mapList);//抓取描点
    }
    void OnEnable()
    {
        i = PlayerPrefs.GetInt("map", 0);
        ShowMap(i);
    }
    public static void ShowMap(int number)
    {
        if (lastone != -1)
        {
            mapList[lastone].SetActive(false);//先关掉上次的map

        }
        if (Tool.MovePointList != null)
        {
            // Cleared before refilling so that points from the previous map don't remain in the
            // list.
            Tool.MovePointList.Clear();//清空集合
        }
        mapList[number].SetActive(true);//再开启要用的map
        lastone = number;
        PlayerPrefs.SetInt("map", number);//记住选的map
        Tool.CreateList(mapList[number].transform.Find("point").gameObject, Tool.MovePointList);//传入描点
    }
   
}
