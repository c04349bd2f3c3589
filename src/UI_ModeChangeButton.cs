/*
 * Colours one of a pair of mode buttons, normal or endless, as chosen when it matches
 * GlobalValue.isEndlessMode, and checks that flag each frame to recolour after changes made
 * elsewhere. A click on the mode already in use does nothing, and the endless button only shows a
 * coming-soon tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ModeChangeButton : MonoBehaviour 
{
    public Color chooseImg;
    public Color unchooseImg;
    public Color chooseText;
    public Color unchooseText;

    public bool isNormalMode = false; //false - endless
    private bool gameIsEndlessMode = false;

    public Image bg;
    public Text test;

    void OnEnable()
    {
        // The listener is taken off before it is added, so enabling again never adds a copy.
        gameIsEndlessMode = GlobalValue.isEndlessMode;
        UpdateShow();
        GetComponent<UIButton>().onClick.RemoveListener(OnButtonClick);
        GetComponent<UIButton>().onClick.AddListener(OnButtonClick);
    }

    void UpdateShow()
    {
        if (isNormalMode)
        {
            bg.color = gameIsEndlessMode ? unchooseImg : chooseImg;
            test.color = gameIsEndlessMode ? unchooseText : chooseText;
        }
        else
        {
            bg.color = gameIsEndlessMode ? chooseImg : unchooseImg;
            test.color = gameIsEndlessMode ? chooseText : unchooseText;
        }
    }

    void Update()
    {
        if (gameIsEndlessMode != GlobalValue.isEndlessMode)
        {
            gameIsEndlessMode = GlobalValue.isEndlessMode;
            UpdateShow();
        }
    }

    void OnButtonClick()
    {
        SoundManager.Click();
        // A click on the mode already in use is ignored.
        if (isNormalMode && !GlobalValue.isEndlessMode)
        {
            return;
        }
        else if (!isNormalMode && GlobalValue.isEndlessMode)
        {
            return;
        }
        else
        {
            if (isNormalMode == false)
            {
                UI_TIP.Show("COMING SOON!");
                return;
            }
            // Only the normal button gets here, so this turns endless mode off.
            GlobalValue.isEndlessMode = !isNormalMode;
        }
    }
}
