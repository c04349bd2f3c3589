/*
 * Runs a prize wheel that gives one free spin per hour and extra spins after a fully watched video
 * ad. On opening, the saved time of the last free spin decides whether the free button, or the ad
 * button with a countdown, is shown; Update then counts down and swaps the buttons back when the
 * hour is over. Both buttons lead to Rotate, which saves a new time for a free spin and then calls
 * RotateTurntable. RotateTurntable picks a stop, tweens the dial and, when it lands, turns the
 * move from the last stop into a prize. The _isPause flag blocks a second spin or closing while
 * the dial turns.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Prize wheel panel: one free spin per hour, timed from the stored "Turntable Date", or extra spins
/// after a finished video ad.
/// </summary>
public class Panel_Turntable : UIPanel
{
    /// <summary>
    /// Turned about its z axis in steps of 45 degrees, so the wheel has eight stop sectors.
    /// </summary>
    public Transform _dial;
    /// <summary>
    /// Its active state doubles as the countdown flag: Update only ticks while this text is shown.
    /// </summary>
    public Text m_TimeText;
    public UIButton m_TurntableBtn;
    public UIButton m_CloseBtn;
    public UIButton m_ADBtn;

    /// <summary>
    /// True while the wheel is idle; spinning and closing are both allowed only then.
    /// </summary>
    bool _isPause = true;
    /// <summary>
    /// The result formula subtracts 3600, which equals this count times 360 only while it stays 10.
    /// </summary>
    int _cyclesNum = 10; //圈数
    float _duration = 4f; //持续时间

    /// <summary>
    /// Cooldown length in seconds between free spins.
    /// </summary>
    private int m_OneHour = 3600;
    /// <summary>
    /// Seconds left on the countdown, lowered by one each unscaled second in Update.
    /// </summary>
    private float time = 3600;

    /// <summary>
    /// Always a multiple of 45, set from rotNum when a spin lands and used by the next spin's
    /// result.
    /// </summary>
    private int _last = 0; //上次停的位置

    protected override void Awake()
    {
        base.Awake();

        // Rotate tells the spins apart by this number: 1 is the timed free spin, 2 the ad spin.
        this.m_TurntableBtn.onClick.AddListener(delegate ()
        {
            Rotate(1);
        });

        this.m_ADBtn.onClick.AddListener(delegate ()
        {
            Rotate(2);
        });

        this.m_CloseBtn.onClick.AddListener(OnClickCloseButton);

        // The saved time is read again on every open, so a cooldown that ran out while the panel
        // was closed shows the free button.
        this.onOpenStart.AddListener(this.OnOpenStart);
    }


    private void OnOpenStart()
    {
        // A missing key falls back to 1 January 2000, which OnInitData treats as never having
        // spun.
        this.m_LastDate = Convert.ToDateTime(PlayerPrefs.GetString("Turntable Date", new DateTime(2000, 1, 1).ToString()));

        Debug.Log(m_LastDate);
        OnInitData();
    }

    //判断1小时
    private void OnInitData()
    {
        // The sentinel goes through the same ToString and parse round trip as the fallback, so the
        // two compare equal.
        if (m_LastDate == Convert.ToDateTime(new DateTime(2000, 1, 1).ToString()))
        {
            m_TimeText.gameObject.SetActive(false);
            m_TurntableBtn.gameObject.SetActive(true);
            m_ADBtn.gameObject.SetActive(false);

            Debug.Log("第一次");
            return;
        }
        else
        {
            Debug.Log("no第一次   " + DateTime.Now);
            var secondsSpan = (DateTime.Now - m_LastDate).TotalSeconds;
            Debug.Log(secondsSpan);
            if (secondsSpan >= m_OneHour)
            {
                this.m_TimeText.gameObject.SetActive(false);
                this.m_TurntableBtn.gameObject.SetActive(true);
                this.m_ADBtn.gameObject.SetActive(false);
            }
            else
            {
                this.m_TimeText.gameObject.SetActive(true);
                // Example: a spin 40 minutes ago gives 2400 seconds, under 3600, so the countdown
                // starts at 1200.
                time = (float)(this.m_OneHour - secondsSpan);
                this.m_TurntableBtn.gameObject.SetActive(false);
                this.m_ADBtn.gameObject.SetActive(true);
            }
        }
    }

    void OnClickCloseButton()
    {
        SoundManager.Click();
        // Closing is ignored while the dial is still turning.
        if (_isPause)
        {
            ClosePanel();
        }
    }



    public void Rotate(int spinType)
    {
        SoundManager.Click();
        if (_isPause)
        {
            // Only the free spin starts the one-hour cooldown, and its time is saved at once, so
            // closing or quitting during the spin still counts it.
            if (spinType == 1)
            {
                RotateTurntable();
                this.m_LastDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                PlayerPrefs.SetString("Turntable Date", m_LastDate.ToString());
                PlayerPrefs.Save();
                time = m_OneHour;
                m_TimeText.gameObject.SetActive(true);
                m_TurntableBtn.gameObject.SetActive(false);
                m_ADBtn.gameObject.SetActive(true);

                Debug.Log("普通按钮 ");
            }
            if (spinType == 2)
            {
                // An ad spin saves no date and leaves the countdown alone; the wheel turns only
                // when the video reports it was watched to the end.
                BaiduAds.videoAd.Show(watchDone =>
                {
                    if (watchDone)
                    {
                        this.RotateTurntable();
                        Debug.Log("视频按钮");
                    }
                    else
                    {
                        UI_TIP.Show("VIDEO PLAY FAILURE!");
                    }
                }, () => { UI_TIP.Show("NO AVAILABLE VIDEOS!"); }, null);
            }
        }
    }

    /// <summary>
    /// Prize index for the running spin, set before the tween starts and read in its completion
    /// callback.
    /// </summary>
    int result;
    void RotateTurntable()
    {
        if (_isPause)
        {
            _isPause = false;

            int final = 0;
            int rotNum = UnityEngine.Random.Range(1, 9);


            final = _cyclesNum * 360 + rotNum * 45;
            // With no skins left to win, the dial always lands on sector 0, a coin prize, wherever
            // it stopped last.
            if (Panel_NewBall.remainSkins.Length == 0)
            {
                rotNum = _last / 45;
                final = _cyclesNum * 360 + rotNum * 45;
                result = (final - _last - 3600) / 45;

            }
            else if (UnityEngine.Random.Range(1, 9) == 1)
            {
                // Each else-if draws a fresh number from 1 to 8, so these are separate draws, not
                // one roll split up; the stop is sector 1, 7, 0 or 4.
                rotNum = 1;
                final = _cyclesNum * 360 + rotNum * 45;
                // This reduces to rotNum minus _last / 45; with _last at 315 and rotNum 1: (3645 -
                // 315 - 3600) / 45 = -6.
                result = (final - _last - 3600) / 45;
            }
            else if (UnityEngine.Random.Range(1, 9) == 2)
            {
                rotNum = 7;
                final = _cyclesNum * 360 + rotNum * 45;
                result = (final - _last - 3600) / 45;
            }
            else if (UnityEngine.Random.Range(1, 9) == 3 || UnityEngine.Random.Range(1, 9) == 4)
            {
                rotNum = 0;
                final = _cyclesNum * 360 + rotNum * 45;
                result = (final - _last - 3600) / 45;
            }
            else
            {
                rotNum = 4;
                final = _cyclesNum * 360 + rotNum * 45;
                result = (final - _last - 3600) / 45;
            }


            // SetUpdate(true) runs the tween on unscaled time, so it still plays when timeScale is
            // zero; OutQuad slows it toward the stop.
            _dial.DORotate(new Vector3(0, 0, final - _last), _duration, RotateMode.FastBeyond360).SetUpdate(true).SetEase(Ease.OutQuad).OnComplete(delegate ()
            {
                // Only after landing is the wheel idle again and the new stop kept for the next
                // result.
                _isPause = true;
                _last = rotNum * 45;
                // Cases k and k - 8 are paired: odd results give a new ball, 2 and 6 (or -6 and
                // -2) give 100 coins, and the rest give 50.
                switch (result)
                {
                    case 1:
                    case -7:
                        GlobalValue.m_IsClickCompeteGetBall = 1;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        MenuManager.Instance.NewBall();
                        Debug.Log("Ball");
                        break;
                    case 2:
                    case -6:
                        // The amount is stored on ValueManager before the reward panel opens.
                        ValueManager.Instance.watchAdAddGoldNum = 100;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
                        Debug.Log("x100");
                        break;
                    case 3:
                    case -5:
                        GlobalValue.m_IsClickCompeteGetBall = 1;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        MenuManager.Instance.NewBall();
                        Debug.Log("Ball");
                        break;
                    case 4:
                    case -4:
                        ValueManager.Instance.watchAdAddGoldNum = 50;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
                        Debug.Log("x50");
                        break;
                    case 5:
                    case -3:
                        GlobalValue.m_IsClickCompeteGetBall = 1;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        MenuManager.Instance.NewBall();
                        Debug.Log("Ball");
                        break;
                    case 6:
                    case -2:
                        ValueManager.Instance.watchAdAddGoldNum = 100;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
                        Debug.Log("x100");
                        break;
                    case 7:
                    case -1:
                        GlobalValue.m_IsClickCompeteGetBall = 1;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        MenuManager.Instance.NewBall();
                        Debug.Log("Ball");
                        break;
                    case 8:
                    case 0:
                        ValueManager.Instance.watchAdAddGoldNum = 50;
                        GlobalValue.m_IsClickCompeteCircle = 1;
                        UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
                        Debug.Log("x50");
                        break;
                }
            });
        }
    }
    //计时
    void Update()
    {
        // While the text is hidden nothing ticks, and the free button stays shown.
        if (!m_TimeText.gameObject.activeSelf)
            return;

        // Unscaled time keeps the countdown running when timeScale is zero; one second comes off
        // once a full second has gathered.
        timer += Time.unscaledDeltaTime;

        if (timer >= 1)
        {
            timer = 0;
            time--;
            // Example: with time at 3599, h = 0, m = 59 and s = 59, shown as NEXT SPIN 00:59:59.
            int h = Mathf.FloorToInt(time / m_OneHour);
            int m = Mathf.FloorToInt(time / 60);
            int s = Mathf.FloorToInt(time - m * 60);

            this.m_TimeText.text = "NEXT SPIN " + (h < 10 ? "0" : "") + h + ":" +
                (m < 10 ? "0" : "") + m + ":" +
                (s < 10 ? "0" : "") + s;

            // At zero the buttons swap back without saving anything; the next free spin writes a
            // fresh date.
            if (time <= 0)
            {
                this.m_TimeText.gameObject.SetActive(false);
                this.m_TurntableBtn.gameObject.SetActive(true);
                this.m_ADBtn.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Unscaled seconds gathered since the last countdown step.
    /// </summary>
    float timer = 0;
    /// <summary>
    /// Time of the last free spin, loaded in OnOpenStart and replaced by each free spin.
    /// </summary>
    private DateTime m_LastDate;
}
