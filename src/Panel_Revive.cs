/*
 * Revive offer shown when a run ends. It displays the current and best distance and runs a
 * countdown of `countTime` seconds that drains a bar and turns a pointer. If the countdown reaches
 * zero, the panel closes and `Panel_Complete` opens. Watching a rewarded video calls
 * `GameManager.OnRevive`, and the replay button, shown after 3 seconds, returns to the menu.
 */
using System.Collections.Generic;
using DG.Tweening;
using MEC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Panel_Revive : UIPanel
{
    /// <summary>
    /// Countdown length in seconds, and also the divisor for the bar's fill fraction, so it must
    /// not be zero.
    /// </summary>
    public int countTime = 8;
    public Text currentScore;
    public Text bestScore;
    public UIEnergyBar countTimeBar;
    public RectTransform point;
    public UIButton reviveBtn;
    public UIButton replayBtn;

    /// <summary>
    /// Seconds left in the countdown. It is reset only when the open animation finishes, not when
    /// it starts.
    /// </summary>
    private float currentCountTime;
    /// <summary>
    /// Gate for `Update`; the countdown runs only while this is true.
    /// </summary>
    private bool startCount;


    protected override void Awake()
    {
        base.Awake();
        onOpenFinish.AddListener(OnOpenDone);
        onOpenStart.AddListener(OnOpenStart);
        reviveBtn.onClick.AddListener(OnReviveBtnClick);
        replayBtn.onClick.AddListener(OnReplayBtnClick);
    }

    private void OnOpenStart()
    {
        startCount = false;
        reviveBtn.enabled = true;
        currentScore.text = GameManager.Instance.ballDistance + "";
        bestScore.text = "BEST " + GlobalValue.BestDistance;
        countTimeBar.value = 1;
        point.localEulerAngles = new Vector3(0, 0, 0);
        point.gameObject.SetActive(true);
        replayBtn.gameObject.SetActive(false);
        Invoke("ShowButton", 3);
    }

    private void OnOpenDone()
    {
        // Starting the countdown on open finish means the open animation does not use up revive
        // time.
        currentCountTime = countTime;
        startCount = true;
    }

    private void ShowButton()
    {
        replayBtn.transform.localScale = Vector3.zero;
        replayBtn.gameObject.SetActive(true);
        replayBtn.transform.DOScale(1, 0.5f).SetUpdate(true).SetEase(Ease.OutBack);
    }


    private void OnReviveBtnClick()
    {
        SoundManager.Click();
        // The countdown stops while the ad plays, so it cannot open the fail panel under a revive.
        startCount = false;
        BaiduAds.videoAd.Show(
            (bool watchDone) =>
            {
                if (watchDone)
                {
                    // Any video outcome leaves the countdown stopped. After a failed or
                    // unavailable video the panel stays until the player presses replay.
                    startCount = false;
                    ClosePanel();
                    GameManager.Instance.OnRevive();
                    MobileManager.EventLabel("btn_reborn", "btn_reborn");
                }
                else
                {
                    startCount = false;
                    UI_TIP.Show("VIDEO PLAY FAILURE!");
                }
            },
            () =>
            {
                startCount = false;
                UI_TIP.Show("NO AVAILABLE VIDEOS!");
            }
        );
    }


    private void OnReplayBtnClick()
    {
        SoundManager.Click();
        startCount = false;
        ClosePanel();
        Timing.RunCoroutine(OnReplayGame());
    }

    IEnumerator<float> OnReplayGame()
    {
        yield return Timing.WaitForSeconds(0.5f);
        // Unlike the pause menu, the interstitial is requested before the menu is rebuilt.
        MobileManager.ShowInterstitial(GlobalValue.CheckNoAds());
        MenuManager.Instance.ReMenu();
    }

    private void OnPopFailPanel()
    {
        ClosePanel();
        Timing.RunCoroutine(OnFailPanel());
    }
    IEnumerator<float> OnFailPanel()
    {
        yield return Timing.WaitForSeconds(0.8f);
        //关卡失败
        UIPanelManager.Show<Panel_Complete>("Panel_Complete");
    }

    private void Update()
    {
        if (!startCount)
        {
            return;
        }
        // Unscaled time keeps the countdown running even if the time scale is 0.
        currentCountTime -= Time.unscaledDeltaTime;
        if (currentCountTime <= 0)
        {
            currentCountTime = 0;
            startCount = false;
            reviveBtn.enabled = false;
            point.gameObject.SetActive(false);
            // `startCount` is cleared first, so this fires only once per opening.
            OnPopFailPanel();
        }
        // Fill fraction is the remaining share of the time. For example, 6 of 8 seconds left gives
        // 0.75, and the pointer angle is -(1 - 0.75) * 360 = -90, a quarter turn clockwise.
        countTimeBar.value = currentCountTime / countTime;
        float angle = -1 * (1 - countTimeBar.value) * 360;
        point.localEulerAngles = new Vector3(0, 0, angle);

    }
}
