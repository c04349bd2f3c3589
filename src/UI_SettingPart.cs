/*
 * Drives one settings toggle, for sound, music or vibration as chosen by state: a click flips the
 * setting, then UpdateShow recolours the button and slides the switch knob to openX or closeX.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SettingPart : MonoBehaviour
{
    public enum State
    {
        sound,
        music,
        vibrate,
    }
    public Color open;
    public Color close;
    public float openX;
    public float closeX;
    public State state;

    public UIButton button;
    public Image buttonImage;
    public RectTransform switchNode;

    void Awake()
    {
        UpdateShow();
        button.onClick.AddListener(OnButtonClick);
    }

    void OnButtonClick()
    {
        SoundManager.Click();
        switch (this.state)
        {
            case State.music:
                // Music counts as on only at exactly 0.5; any other volume, say 0.3, reads as off,
                // and a click sets it to 0.5.
                SoundManager.MusicVolume = SoundManager.MusicVolume == 0.5f ? 0f : 0.5f;
                break;
            case State.sound:
                // Sound works the same way, with 1 as its on value.
                SoundManager.SoundVolume = SoundManager.SoundVolume == 1f ? 0 : 1;
                break;
            case State.vibrate:
                GlobalValue.vibrate = !GlobalValue.vibrate;
                break;
        }
        UpdateShow();
    }

    public void UpdateShow()
    {
        bool isopen = false;
        switch (this.state)
        {
            case State.music:
                isopen = SoundManager.MusicVolume == 0.5f;
                break;
            case State.sound:
                isopen = SoundManager.SoundVolume == 1f;
                break;
            case State.vibrate:
                isopen = GlobalValue.vibrate;
                break;
        }
        buttonImage.color = isopen ? open : close;
        float nextValue = isopen ? openX : closeX;
        switchNode.anchoredPosition = new Vector2(nextValue, switchNode.anchoredPosition.y);
    }


}
