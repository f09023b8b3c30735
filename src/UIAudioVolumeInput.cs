using UnityEngine;

/// <summary>
/// One audio channel's controls: a slider for the level and a toggle, read and set as IsMuted.
/// </summary>
public class UIAudioVolumeInput : MonoBehaviour
{
    public UISlider levelSlider;
    public UIToggle muteToggle;

    public float Level
    {
        get { return levelSlider.value; }
        set { levelSlider.value = value; }
    }

    public bool IsMuted
    {
        get { return muteToggle.value; }
        set { muteToggle.value = value; }
    }
}
