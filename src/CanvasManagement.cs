using UnityEngine;
/// <summary>
/// Switches between the screens.
/// </summary>
public class CanvasManagement : MonoBehaviour
{
    public GameObject begin;//开始界面
    public GameObject setting;//设置界面
    public GameObject loading;//加载界面
    public GameObject game;//游戏界面

    /// <summary>
    /// Clears the revive flag before the game screen opens, so each round allows one revive.
    /// </summary>
    public void LoadingToGame()
    {
        Tool.isUseResuger = false;//每回合可以复活一次
        loading.SetActive(false);
        game.SetActive(true);
    }

    public void SettingToBegin()
    {
        setting.SetActive(false);
        begin.SetActive(true);
    }
}
