/*
 * Shows one ball skin in the shop. InitData stores the item and how it is obtained (coins, video
 * ads or free), then calls UpdateShow, which hides all controls and shows the buy or ad button for
 * a locked ball, or the ball mesh for an unlocked one, with a highlighted border if it is the
 * picked skin. Buying, or watching enough ads, unlocks the ball through UnlockBall. Clicking an
 * unlocked ball toggles it as the picked skin and passes its ID to Panel_Shop. The chosen ball's
 * mesh spins in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShopCell : MonoBehaviour 
{
    public Image border;
    public GameObject adIcon;
    public GameObject coinIcon;
    public Text costText;
    public Text adText;

    public MeshRenderer mesh;
    public UIButton buyButton;
    public UIButton adButton;
    public UIButton button;
    [HideInInspector]
    public ShopItemDetail data;
    [HideInInspector]
    public ShopCellState state;
    [HideInInspector]
    public bool choose;

    private bool unlock = false;

    void OnClick()
    {
        SoundManager.Click();
        // Locked balls ignore the click; deselecting sets the picked ID to 0.
        if (GlobalValue.isBallUnlocked(data.id))
        {
            choose = !choose;
            GlobalValue.ballPickedID = choose ? data.id : 0;
            Debug.Log("更改游戏场景中的球的皮肤 " + GlobalValue.ballPickedID);
            BallController.Instance.SetBallSkin(); //执行这个
            // The mesh is turned back to its resting angle each time it is toggled.
            rotation = new Vector3(-90, 0, 0);
            this.mesh.transform.localEulerAngles = rotation;

            if (choose)
            {
                this.border.color = Panel_Shop.Instance.color.choose;
                // Panel_Shop gets this ID so that the other cells can be updated.
                Panel_Shop.Instance.UpdateOthers(data.id);
            }
            else
            {
                this.border.color = Panel_Shop.Instance.color.border;
            }
        }
    }

    void OnBuyClick()
    {
        SoundManager.Click();
        // The coins are taken and the display refreshed before unlocking, so the shown total
        // matches the saved one.
        if (GlobalValue.StoreDiamond >= data.cost)
        {
            GlobalValue.StoreDiamond -= data.cost;
            UI_Diamond.Instance.UpdateDiamond();
            UnlockBall();

            MobileManager.EventLabel("shop_buy_ball", "shop_buy_ball");
        }
        else
        {
            UI_TIP.Show("NOT ENOUGH COINS!");
        }
    }

    void OnAdClick()
    {
        SoundManager.Click();
        BaiduAds.videoAd.Show(watchDone =>
        {
            if (watchDone)
            {
                // Each fully watched video adds one view for this ball; the counter text is
                // refreshed, and the ball unlocks once the count reaches needAdNums, for example
                // on the third of 3.
                GlobalValue.SetWatchAdTimes(data.id);
                adText.text = GlobalValue.GetWatchAdTimes(data.id) + "/" + data.needAdNums;
                if (GlobalValue.GetWatchAdTimes(data.id) >= data.needAdNums)
                {
                    UnlockBall();
                    MobileManager.EventLabel("shop_ad_ball", "shop_ad_ball");
                }
            }
            else
            {
                UI_TIP.Show("VIDEO PLAY FAILURE!");
            }
        }, () => { UI_TIP.Show("NO AVAILABLE VIDEOS!"); }, null);
    }

    private void UnlockBall()
    {
        GlobalValue.UnlockBall(data.id);
        UI_TIP.Show("GET A NEW BALL!");
        this.adButton.gameObject.SetActive(false);
        adIcon.SetActive(false);
        coinIcon.SetActive(false);
        this.buyButton.gameObject.SetActive(false);
        this.button.enabled = true;
        this.mesh.gameObject.SetActive(true);
        // The material path is built from the ID, so ID 5 loads UIBallMat/Ball5 from Resources.
        this.mesh.material = Resources.Load<Material>("UIBallMat/Ball" + data.id);
    }

    public void UpdateShow()
    {
        // Everything is reset first, so a cell that is set up again keeps nothing from its last
        // item.
        buyButton.gameObject.SetActive(false);
        adButton.gameObject.SetActive(false);
        coinIcon.SetActive(false);
        adIcon.SetActive(false);
        mesh.gameObject.SetActive(false);
        button.enabled = false;

        if (data != null)
        {
            choose = GlobalValue.ballPickedID == data.id;
            unlock = GlobalValue.isBallUnlocked(data.id);
            if (!unlock)
            {
                // A locked free item shows neither button nor icon.
                buyButton.gameObject.SetActive(state == ShopCellState.coin);
                coinIcon.SetActive(state == ShopCellState.coin);
                adIcon.SetActive(state == ShopCellState.ad);
                adButton.gameObject.SetActive(state == ShopCellState.ad);
                border.color = Panel_Shop.Instance.color.border;
            }
            else
            {
                button.enabled = true;
                mesh.gameObject.SetActive(true);
                mesh.material = Resources.Load<Material>("UIBallMat/Ball" + data.id);
                rotation = new Vector3(-90, 0, 0);
                this.mesh.transform.localEulerAngles = rotation;
            }
            if (choose)
            {
                border.color = Panel_Shop.Instance.color.choose;
            }
            else
            {
                border.color = Panel_Shop.Instance.color.border;
            }
        }
    }

    public void InitData(ShopItemDetail data, ShopCellState state)
    {
        this.state = state;
        this.data = data;
        switch (state)
        {
            case ShopCellState.coin:
                costText.text = "" + data.cost;
                break;
            case ShopCellState.ad:
                adText.text = GlobalValue.GetWatchAdTimes(data.id) + "/" + data.needAdNums;
                break;
            case ShopCellState.free:
                break;
        }
        UpdateShow();
    }

    void Start()
    {
        if (isFirstStart)
        {
            isFirstStart = false;
            buyButton.onClick.AddListener(OnBuyClick);
            adButton.onClick.AddListener(OnAdClick);
            button.onClick.AddListener(OnClick);
        }
    }

    bool isFirstStart = true;
    Vector3 rotation = Vector3.one;
    void Update()
    {
        if (mesh != null)
        {
            if (choose)
            {
                // Adds 100 degrees a second on every axis, then pins x at -90 and z at 0, so only
                // y turns, wrapping past 360.
                rotation = rotation + Vector3.one * 100 * Time.unscaledDeltaTime;
                rotation.x = -90;
                if (rotation.y >= 360)
                {
                    rotation.y -= 360;
                }
                rotation.z = 0;
                this.mesh.transform.localEulerAngles = rotation;
            }
        }
    }
}
