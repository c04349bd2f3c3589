/*
 * Seven-day sign-in calendar saved in PlayerPrefs under "Signin CurrentDay" (the 0–6 slot to claim
 * next) and "Signin Date" (the day of the last claim). Each claim shows the gold through
 * `Panel_DiamondReward`, doubled after a rewarded video, and moves to the next slot. Day 7 also
 * unlocks a skin. Until the next midnight after a claim, claiming is blocked, and `Update` shows a
 * countdown that rebuilds the state when it runs out.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

public class Panel_Signin : UIPanel
{
    public UI_SigninCell[] days;
    public UIButton day7Btn;
    public UIButton doubleGetBtn;
    public Text countDownTime;
    public GameObject confirmTip;
    public GameObject getTip;
    private DateTime m_LastDate;
    private DateTime m_NextDate;
    private bool m_InitData;
    /// <summary>
    /// Slot to claim next, 0 to 6; index 6 is the seventh day.
    /// </summary>
    private int m_CurrentDay = -1;

    protected override void Awake()
    {
        base.Awake();
        day7Btn.onClick.AddListener(() => { OnDayClick(6); });
        doubleGetBtn.onClick.AddListener(OnDoubleGet);
        onOpenStart.AddListener(OnOpenStart);
    }

    private void OnOpenStart()
    {
        // Cells are set up only once, with their reward amount, slot index and click callback.
        // `signinRewardList` must have at least as many entries as `days`.
        if (!m_InitData)
        {
            m_InitData = true;
            for (int i = days.Length - 1; i >= 0; i--)
            {
                SigninDetail reward = ValueManager.Instance.signinRewardList[i];
                days[i].InitData(reward.num, i, OnDayClick);
            }
        }

        countDownTime.text = "24:00:00";
        // With no saved date, the default lies far in the past, so the countdown is off and the
        // first claim is allowed.
        m_LastDate = Convert.ToDateTime(PlayerPrefs.GetString("Signin Date", new DateTime(2000, 1, 1).ToString()));
        OnInitData();
    }

    private void OnInitData()
    {
        DateTime nextDay = m_LastDate.AddDays(1);
        // Midnight after the last claim, which is when the countdown ends.
        m_NextDate = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day);
        m_CurrentDay = PlayerPrefs.GetInt("Signin CurrentDay", 0);
        // The countdown is active only when less than a whole day has passed since the saved
        // midnight. Since claims save the day at 00:00, this lasts until the next midnight; a
        // future date turns it off.
        bool countDown = (DateTime.Now - m_LastDate).TotalDays < 1 && (DateTime.Now - m_LastDate).TotalDays > 0;
        countDownTime.gameObject.SetActive(countDown);
        confirmTip.SetActive(countDown);
        getTip.SetActive(!countDown);
        for (int i = 0; i < days.Length; i++)
        {
            // During the countdown the next slot is shown as common, not current.
            if (i == m_CurrentDay && !countDown)
            {
                days[i].current = true;
            }
            else if (i < m_CurrentDay)
            {
                days[i].got = true;
            }
            else
            {
                days[i].common = true;
            }
        }
        if (m_CurrentDay == 6)
        {
            // Pulses the day-7 button endlessly on unscaled time until it is claimed.
            day7Btn.gameObject.transform.DOScale(1.1f, 0.4f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
        }
    }

    //看视频双倍领取接口
    private void OnDoubleGet()
    {
        SoundManager.Click();
        // While the countdown runs, this button only closes the panel.
        if (countDownTime.gameObject.activeSelf)
        {
            ClosePanel();
            return;
        }
        MobileManager.EventLabel("sign_double", "sign_double");
        Debug.Log("看广告");
        BaiduAds.videoAd.Show(
            (bool watchDone) =>
            {
                if (watchDone)
                {
                    GetReward(m_CurrentDay, true);
                }
                else
                {
                    UI_TIP.Show("VIDEO PLAY FAILURE!");
                }
            },
            () => { UI_TIP.Show("NO AVAILABLE VIDEOS!"); }
        );
    }
    //点击领取奖励接口
    private void OnDayClick(int day)
    {
        SoundManager.Click();
        if (countDownTime.gameObject.activeSelf)
        {
            return;
        }
        // Only the current slot can be claimed; clicks on other days are ignored.
        if (day != m_CurrentDay)
        {
            return;
        }
        GetReward(m_CurrentDay, false);
        MobileManager.EventLabel("sign_normal", "sign_normal");
    }
    //领取，传参是几天，是否双倍领取
    private void GetReward(int day, bool doubleTimes)
    {
        SigninDetail reward = ValueManager.Instance.signinRewardList[day];
        // The gold to grant is passed to the reward panel through `watchAdAddGoldNum`; for
        // example, a reward of 100 becomes 200 when doubled.
        ValueManager.Instance.watchAdAddGoldNum = reward.num * (doubleTimes ? 2 : 1);

        GlobalValue.m_IsClickCompeteCircle = 1;
        UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");

        if (day == 6)
        {
            int skin = ValueManager.Instance.signinRewardList[day].skin;
            if (!GlobalValue.isBallUnlocked(skin))
            {
                Debug.Log("获得皮肤");
                GlobalValue.UnlockBall(skin);
            }
            day7Btn.gameObject.transform.DOKill();
            day7Btn.gameObject.transform.localScale = Vector3.one;
        }

        day++;
        // After day 7 (index 6) the cycle returns to slot 0.
        if (day >= 7)
        {
            day = 0;
        }
        // The date is saved at midnight today, so the countdown ends at the next midnight, not 24
        // hours after the claim.
        m_LastDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        PlayerPrefs.SetInt("Signin CurrentDay", day);
        PlayerPrefs.SetString("Signin Date", m_LastDate.ToString());
        OnInitData();
    }

    private void PlayAddSound()
    {
        SoundManager.PlaySfx(SoundManager.Instance.soundAddCounts);
    }

    private void Update()
    {
        if (!countDownTime.gameObject.activeSelf)
        {
            return;
        }

        TimeSpan next = m_NextDate - DateTime.Now;
        // A gap of a day or more means the clock changed, and none left means midnight passed;
        // either way the state is rebuilt.
        if (next.TotalDays >= 1 || next.TotalSeconds <= 0)
        {
            OnOpenStart();
            return;
        }
        // Breaks the remaining seconds into hours, minutes and seconds; for example, 3725 seconds
        // gives 1, 2 and 5, shown as "01:02:05".
        double second = next.TotalSeconds;
        int hour = Mathf.FloorToInt((float)(second / 3600.0f));
        double restSeconds = second - (hour * 3600);
        int minute = Mathf.FloorToInt((float)(restSeconds / 60.0f));
        int s = Mathf.FloorToInt((float)(restSeconds - (minute * 60)));

        countDownTime.text = (hour < 10 ? "0" : "") + hour + ":" + (minute < 10 ? "0" : "") + minute + ":" +
                             (s < 10 ? "0" : "") + s;
    }
}
