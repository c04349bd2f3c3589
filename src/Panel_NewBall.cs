/*
 * Shows a rotating preview of a ball skin and lets the player unlock it. When the panel opens,
 * `OnOpenStart` chooses the skin: a fixed free skin on levels 1 and 2, a random still-locked shop
 * skin on other levels, or a random skin with only the OK layer when
 * `GlobalValue.m_IsClickCompeteGetBall` is 1. `UpdateShow` then turns on the free, gold or ad
 * layer and loads the skin's material. The main button unlocks the skin for free, for gold or
 * after a rewarded video, and sets it as the picked ball. Closing the panel leads on to the win or
 * game-over menu.
 */
using System.Collections.Generic;
using DG.Tweening;
using MEC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Panel_NewBall : UIPanel
{
    public MeshRenderer ball;
    public Text gold;
    public GameObject goldLayer;
    public GameObject adLayer;
    public GameObject freeLayer;
    public GameObject okLayer;
    public UIButton button;
    public UIButton buttonClose;

    public bool isFree = false;
    public bool isUseGold = false;

    private Vector3 rotation;
    private ShopItemDetail skin;
    /// <summary>
    /// Cache filled only by the `remainSkins` getter, and `CheckSkin` picks from it; it holds
    /// whatever the last read of `remainSkins` built.
    /// </summary>
    private static ShopItemDetail[] skins;
    /// <summary>
    /// Rebuilds the cache on every read from shop skins that `GlobalValue.isBallUnlocked` reports
    /// as locked. It walks the array backwards, so the result is in reverse shop order; if every
    /// skin is unlocked it is empty.
    /// </summary>
    public static ShopItemDetail[] remainSkins
    {
        get {
            ShopItemDetail[] shopSkins = ValueManager.Instance.shopSkinDetail;
            List<ShopItemDetail> list = new List<ShopItemDetail>();
            for (int i = shopSkins.Length - 1; i >= 0; i--)
            {
                if (!GlobalValue.isBallUnlocked(shopSkins[i].id))
                {
                    list.Add(shopSkins[i]);
                }
            }
            //skins为没有的所有金币小球
            skins = list.ToArray();
            return skins;
        }
    }
    public RectTransform lightBG;
    protected override void Awake()
    {
        base.Awake();
        onOpenStart.AddListener(OnOpenStart);
        button.onClick.AddListener(OnButtonClick);
        buttonClose.onClick.AddListener(OnButtonCloseClick);
    }

    //免费球
    private void FreeSkin()
    {
        // Level 1 takes free skin 0 and level 2 takes free skin 1. On any other level `skin` keeps
        // its previous value, but the only caller runs this just for those two levels.
        if (GlobalValue.level == 1)//第一关
        {
            skin = ValueManager.Instance.freeSkinDetail[0];
        }
        else if (GlobalValue.level == 2)//第二关
        {
            skin = ValueManager.Instance.freeSkinDetail[1];
        }
        isFree = true;
    }

    //随机出现一个金币小球
    private void CheckSkin()
    {
        // `Random.Range(int, int)` excludes the upper bound, so every index in `skins` is
        // reachable; an empty array leaves no valid index.
        skin = skins[Random.Range(0, skins.Length)];
    }

    /// <summary>
    /// 更新设置
    /// </summary>
    private void UpdateShow()
    {
        freeLayer.SetActive(isFree);
        goldLayer.SetActive(false);
        adLayer.SetActive(false);
        okLayer.SetActive(false);
        // Stops any scale tween still running from an earlier `ShowButton`, so the hidden close
        // button cannot grow back into view.
        buttonClose.transform.DOKill();
        buttonClose.gameObject.SetActive(false);
        if (!isFree) {
            // Gold is offered only when the stored diamonds cover the cost, e.g. a cost of 300
            // with 250 stored gives false, so the ad layer is shown instead.
            isUseGold = skin.cost <= GlobalValue.StoreDiamond;
            gold.text = skin.cost + "";
            goldLayer.SetActive(isUseGold);
            adLayer.SetActive(!isUseGold);
            // The close button appears only on paid offers and only after a 3 second delay; free
            // offers have no close button.
            Invoke("ShowButton", 3);
        }
        ball.material = Resources.Load<Material>("BallMat/Ball" + skin.id);
    }


    private void OnOpenStart()
    {
        if (GlobalValue.m_IsClickCompeteGetBall == 1)
        {
            // The compete path skips the free and gold logic entirely and leaves `isFree` and
            // `isUseGold` at their previous values.
            OpenByClickCompete();
            return;
        }
        isUseGold = false;
        isFree = false;
        //第一、二关获取免费的小球
        if (GlobalValue.level == 1 || GlobalValue.level == 2)
        {
            FreeSkin();//获得免费小球
        }
        else
        {
            CheckSkin();//获得金币小球
        }
        //通过这些操作使得界面更新显示金币还是其他
        UpdateShow();
    }
    private void OpenByClickCompete()
    {
        CheckSkin();


        freeLayer.SetActive(false);
        goldLayer.SetActive(false);
        adLayer.SetActive(false);
        okLayer.SetActive(true);
        buttonClose.transform.DOKill();
        buttonClose.gameObject.SetActive(false);

        ball.material = Resources.Load<Material>("BallMat/Ball" + skin.id);
    }
    //特效
    private void ShowButton()
    {
        buttonClose.transform.localScale = Vector3.zero;
        buttonClose.gameObject.SetActive(true);
        buttonClose.transform.DOScale(1, 0.5f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    private void OnButtonClick()
    {
        SoundManager.Click();
        // The compete flag takes priority over `isFree` and `isUseGold`. The circle flag decides
        // whether the game also returns to the menu after unlocking.
        if (GlobalValue.m_IsClickCompeteGetBall == 1)
        {
            if (GlobalValue.m_IsClickCompeteCircle == 1)
            {
                GetANewBall();
                ClosePanel();
            }
            else
            {
                GetANewBall();
                ClosePanel();
                Timing.RunCoroutine(OnRestartGame());
            }
            // Cleared here so the next normal open of this panel takes the level-based path again.
            GlobalValue.m_IsClickCompeteGetBall = 0;
            return;
        }
        if (isFree)
        {
            GetANewBall();
            ClosePanel();
            Timing.RunCoroutine(OnPanelClosed());
        }
        // 钱够的话可以使用钱解锁球
        else if (isUseGold)
        {
            Debug.Log("使用金币");
            // Deducted before unlocking; `isUseGold` was computed at open time, so it relies on
            // the balance not dropping while the panel is shown.
            GlobalValue.StoreDiamond -= skin.cost;
            UI_Diamond.Instance.UpdateDiamond();
            GetANewBall();
            MobileManager.EventLabel("btn_buy_ball", "btn_buy_ball");
            OnButtonCloseClick();
        }
        else
        {
            // The first callback receives whether the video finished; the second runs when no
            // video is available. The panel stays open in both failure cases.
            BaiduAds.videoAd.Show(
                (bool watchDone) =>
                {
                    if (watchDone)
                    {
                        GetANewBall();
                        MobileManager.EventLabel("btn_ad_ball", "btn_ad_ball");
                        OnButtonCloseClick();
                    }
                    else
                    {
                        UI_TIP.Show("VIDEO PLAY FAILURE!");
                    }
                },
                () => { UI_TIP.Show("NO AVAILABLE VIDEOS!"); }
            );
        }
    }

    /// <summary>
    /// Unlocks the skin, makes it the picked ball and applies it to the ball in play, so it is used
    /// right away.
    /// </summary>
    private void GetANewBall()
    {
        GlobalValue.UnlockBall(skin.id);
        GlobalValue.ballPickedID = skin.id;
        BallController.Instance.SetBallSkin();
        UI_TIP.Show("GET A NEW BALL");
    }

    private void OnButtonCloseClick()
    {
        ClosePanel();
        Timing.RunCoroutine(OnPanelClosed());
    }

    /// <summary>
    /// Waits one second after closing, then shows the win or game-over menu based on
    /// `GameManager.Instance.win`. A second later it opens sign-in once, on level 1, when the
    /// first-game flag is not yet set.
    /// </summary>
    IEnumerator<float> OnPanelClosed()
    {
        yield return Timing.WaitForSeconds(1);
        if (GameManager.Instance.win)
        {
            MenuManager.Instance.ISuccess();
        }
        else
        {
            MenuManager.Instance.ShowGameOverUI();
        }

        yield return Timing.WaitForSeconds(1);
        if (!GlobalValue.CheckIsFirst() && GlobalValue.level == 1)
        {
            ValueManager.Instance.OpenSignin();
            GlobalValue.SetIsFirstGame();
        }
    }
    IEnumerator<float> OnRestartGame()
    {
        yield return Timing.WaitForSeconds(1);
        MenuManager.Instance.ReMenu();
    }

    private void Update()
    {
        // Uses unscaled time so the spin continues while the game is paused. Y advances 100
        // degrees per second, and X and Z are pinned. For example, y at 359.5 plus 1 degree
        // becomes 360.5 and wraps to 0.5.
        rotation += Vector3.one * 100 * Time.unscaledDeltaTime;
        rotation.x = -90;
        if (rotation.y >= 360)
        {
            rotation.y = rotation.y - 360;
        }
        rotation.z = 0;
        // The light background spins in the plane of the screen by the same angle as the ball's Y
        // rotation.
        lightBG.localEulerAngles = new Vector3(0, 0, rotation.y);
        ball.transform.localEulerAngles = rotation;
    }
}
