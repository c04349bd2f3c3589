/*
 * A singleton button that plays a rewarded video ad when clicked and, if the video finishes, opens
 * the diamond reward panel. While enabled, it keeps pulsing in scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_WatchADGetGold : MonoBehaviour
{
    public static UI_WatchADGetGold Instance;
    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<UIButton>().onClick.AddListener(OnButtonClick);

        GetComponentInChildren<Text>().text = "+" + ValueManager.Instance.watchAdAddGoldNum;
    }

    private void OnEnable()
    {
        // After a 3-second delay, it scales to 1.1 over 0.4 seconds and back, looping forever.
        // SetUpdate(true) lets it run while the time scale is zero.
        transform.DOScale(1.1f, 0.4f).SetLoops(-1, DG.Tweening.LoopType.Yoyo).SetUpdate(true).SetDelay(3);
    }

    private void OnDisable()
    {
        // Killing the endless tween keeps a second loop from stacking on the next OnEnable.
        transform.DOKill();
    }

    private void PlayAddSound()
    {
        SoundManager.PlaySfx(SoundManager.Instance.soundAddCounts);
    }

    private void OnButtonClick()
    {
        SoundManager.Click();
        // The first callback gets whether the video finished. The second runs when no video is
        // available.
        BaiduAds.videoAd.Show(watchDone =>
        {
            if(watchDone)
            {
                ValueManager.Instance.watchAdAddGoldNum = 50;
                MobileManager.EventLabel("hp_coin", "hp_coin");
                GlobalValue.m_IsClickCompeteCircle = 1;
                UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
            }
            else
            {
                UI_TIP.Show("VIDEO PLAY FAILURE!");
            }
            
        }, 
        () =>
        {
            UI_TIP.Show("NO AVAILABLE VIDEOS!");
        }, null);
    }
}
