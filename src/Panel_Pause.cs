/*
 * Pause menu: opening it pauses the game through `GameManager.Gamepause`. Each of the three
 * buttons closes the panel, waits half a second on an MEC coroutine, and then either resumes via
 * `IOnRespawn`, returns to the menu, or restarts the level.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.Events;

public class Panel_Pause : UIPanel
{
    public UIButton continueBtn;
    public UIButton homeBtn;
    public UIButton replayBtn;

    protected override void Awake()
    {
        base.Awake();
        continueBtn.onClick.AddListener(OnContinueClick);
        homeBtn.onClick.AddListener(OnHomeClick);
        replayBtn.onClick.AddListener(OnReplayClick);
        onOpenStart.AddListener(OnOpenStart);
    }

    private void OnOpenStart()
    {
        GameManager.Instance.Gamepause();
    }

    private void OnContinueClick()
    {
        SoundManager.Click();
        ClosePanel();
        Timing.RunCoroutine(OnContinueGame());

    }

    IEnumerator<float> OnContinueGame()
    {
        // The delay lets the close animation play before the game resumes.
        yield return Timing.WaitForSeconds(0.5f);
        MenuManager.Instance.IOnRespawn();
    }


    private void OnHomeClick()
    {
        SoundManager.Click();
        ClosePanel();
        Timing.RunCoroutine(OnRestartGame());

    }

    IEnumerator<float> OnRestartGame()
    {
        yield return Timing.WaitForSeconds(0.5f);
        // The interstitial is requested 0.1 seconds after the menu is rebuilt, passing the result
        // of `GlobalValue.CheckNoAds`.
        MenuManager.Instance.ReMenu();
        yield return Timing.WaitForSeconds(0.1f);
        MobileManager.ShowInterstitial(GlobalValue.CheckNoAds());
    }


    private void OnReplayClick()
    {
        SoundManager.Click();
        ClosePanel();
        Timing.RunCoroutine(OnReplayGame());

    }

    IEnumerator<float> OnReplayGame()
    {
        yield return Timing.WaitForSeconds(0.5f);
        MenuManager.Instance.Restart();
    }

}
