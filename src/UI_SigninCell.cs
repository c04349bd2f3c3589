/*
 * Shows one day of a daily sign-in row. InitData resets the cell to its plain look, labels it with
 * the day and reward, and stores a callback that the get button calls with the zero-based day. The
 * write-only common, current and got properties then switch the look: current pulses the shine's
 * parent, and the other states stop that pulse.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_SigninCell : MonoBehaviour 
{
    public Image cover;
    public Image shine;
    /// <summary>
    /// Index 0 is the plain colour and index 1 the current-day colour, so at least two entries are
    /// needed.
    /// </summary>
    public Color[] coverColor;
    public Text dayText;
    public GameObject gotTip;
    public GameObject currentGetTip;
    public Text numText;
    public UIButton getButton;

    private int day;
    private int rewardNum;
    private UnityEngine.Events.UnityAction<int> onClick;

    void Awake()
    {
        getButton.onClick.AddListener(OnButtonClick);
    }

    void OnButtonClick()
    {
        onClick?.Invoke(this.day);
    }

    void PlayAddSound()
    {
        SoundManager.PlaySfx(SoundManager.Instance.soundAddCounts);
    }

    public void InitData(int rewardNum, int day, UnityEngine.Events.UnityAction<int> onGetCallback)
    {
        this.cover.color = coverColor[0];
        this.shine.color = coverColor[0];
        // day is zero-based, so day 0 shows DAY 1.
        this.dayText.text = "DAY " + (day + 1);
        this.gotTip.SetActive(false);
        this.currentGetTip.SetActive(false);
        this.numText.text = "" + rewardNum;

        this.day = day;
        this.rewardNum = rewardNum;

        onClick = onGetCallback;
    }

    public bool common
    {
        set
        {
            if (value == true)
            {
                // Setting this to false changes nothing; of the three states, only current resets
                // the look on false.
                gotTip.SetActive(false);
                currentGetTip.SetActive(false);
                cover.color = coverColor[0];
                shine.color = coverColor[0];
                // Stops the current-day pulse that runs on the shine's parent, back at full size.
                shine.gameObject.transform.parent.DOKill();
                shine.gameObject.transform.parent.localScale = Vector3.one;
            }
        }
    }

    public bool current
    {
        set
        {
            if (value == true)
            {
                gotTip.SetActive(false);
                currentGetTip.SetActive(true);
                cover.color = coverColor[1];
                shine.color = coverColor[1];
                // Scales to 1.1 and back without end on unscaled time, until a DOKill in one of
                // the other setters stops it.
                shine.gameObject.transform.parent.DOScale(1.1f, 0.4f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);

            }
            else
            {
                gotTip.SetActive(false);
                currentGetTip.SetActive(false);
                cover.color = coverColor[0];
                shine.color = coverColor[0];
                shine.gameObject.transform.parent.DOKill();
                shine.gameObject.transform.parent.localScale = Vector3.one;
            }
        }
    }

    public bool got
    {
        set
        {
            if (value == true)
            {
                gotTip.SetActive(true);
                currentGetTip.SetActive(false);
                cover.color = coverColor[0];
                shine.color = coverColor[0];
                shine.gameObject.transform.parent.DOKill();
                shine.gameObject.transform.parent.localScale = Vector3.one;
            }

        }
    }
}
