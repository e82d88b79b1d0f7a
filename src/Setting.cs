/*
 * Sets Tool.skinCode from the tier part of the current grade name, then calls
 * canvasManagement.SettingToBegin.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Setting : MonoBehaviour
{
    public CanvasManagement canvasManagement;//画布切换
    public void SkinClick()//背景皮肤切换
    {
        // "Gold_One" splits to "Gold" and gives Skin.Green; a tier not listed, such as Challenger,
        // leaves skinCode as it was.
        string[] strings = Tool.GetDataString().Split('_');
        switch (strings[0])
        {
            case "Bronze":
                Tool.skinCode = Skin.Blue;
                break;
            case "Silver":
                Tool.skinCode = Skin.Cyan;
                break;
            case "Gold":
                Tool.skinCode = Skin.Green;
                break;
            case "Platinum":
                Tool.skinCode = Skin.LightBule;
                break;
            case "Master":
                Tool.skinCode = Skin.Orange;
                break;
        }

        canvasManagement.SettingToBegin();
    }
}
