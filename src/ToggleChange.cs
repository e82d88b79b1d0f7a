/*
 * Mirrors Tool.isShake and Tool.SoundOn in two toggles and writes toggle changes back to them.
 */
using UnityEngine;
using UnityEngine.UI;
public class ToggleChange : MonoBehaviour
{
    public Toggle shakeToggle;//震动Toggle
    public Toggle soundToggle;//声音Toggle
    void Start()
    {
        // The toggles are set before the listeners are added, so restoring their state does not
        // call onToggleChange and vibrate.
        if (Tool.isShake)
        {
            shakeToggle.isOn = true;
        }
        else
        {
            shakeToggle.isOn = false;
        }
        if (Tool.SoundOn)
        {
            soundToggle.isOn = true;
        }
        else
        {
            soundToggle.isOn = false;
        }
        shakeToggle.onValueChanged.AddListener(onToggleChange);
        soundToggle.onValueChanged.AddListener(onToggleSoundChange);
    }

    /// <summary>
    /// Reads shakeToggle.isOn rather than the argument; switching vibration on vibrates once.
    /// </summary>
    public void onToggleChange(bool isOn)
    {
        if (shakeToggle.isOn)
        {
            Handheld.Vibrate();
            Tool.isShake = true;
        }
        else
        {
            Tool.isShake = false;
        }      
    }
    public void onToggleSoundChange(bool isOn)
    {
        if (soundToggle.isOn)
        {
            Tool.SoundOn = true;
        }
        else
        {
            Tool.SoundOn = false;
        }
    }
}
