using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Pair of colours for one colour theme; the shop chooses one theme by index.
/// </summary>
[System.Serializable]
public class Colors
{
    public Color border;
    public Color choose;
}

/// <summary>
/// Ball shop that rebuilds its scroll list on every open. Pooled cells and section headers from the
/// last open go back to `Pool`. Then three sections are laid out in order: unlocked free and
/// sign-in balls, coin balls, and ad balls. `height` grows as each header and each row of four
/// cells is placed at a negative Y from the top. `FixSize` then sizes the container and moves every
/// child down by half the total height. The watch-ad button grants 50 through
/// `Panel_DiamondReward`.
/// </summary>
public class Panel_Shop : UIPanel
{
    public Colors[] colors;
    public Image[] borders;
    public Text title;
    public UIButton watchAdGetCoins;
    public RectTransform scrollViewContainer;
    [HideInInspector]
    public Colors color;
    /// <summary>
    /// Spawned headers and cells are tracked so the next open can return them to the pool.
    /// </summary>
    private List<GameObject> tables = new List<GameObject>();
    private List<UI_ShopCell> cells = new List<UI_ShopCell>();
    private bool inited;
    /// <summary>
    /// Vertical gap added before the first section and after every header and every cell block.
    /// </summary>
    private float offset = 20;
    /// <summary>
    /// Running layout cursor: the distance from the top of the container to where the next element
    /// goes.
    /// </summary>
    private float height;

    public static Panel_Shop Instance;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        watchAdGetCoins.onClick.AddListener(OnWatchAdGetCoinsClick);
        onOpenStart.AddListener(OnOpenStart);
    }

    private void OnOpenStart()
    {
        // `ValueManager.Instance.levelSkin` is used as an index into `colors`, so it must stay
        // within the array.
        color = colors[ValueManager.Instance.levelSkin];
        for (int i = borders.Length - 1; i >= 0; i--)
        {
            borders[i].color = color.border;
        }
        title.color = color.border;

        if (!inited)
        {
            inited = true;
        }

        if (cells.Count > 0)
        {
            for (int i = cells.Count - 1; i >= 0; i--)
            {
                Pool.Remove(cells[i].gameObject);
            }
            cells.Clear();
        }

        if (tables.Count > 0)
        {
            for (int i = tables.Count - 1; i >= 0; i--)
            {
                Pool.Remove(tables[i]);
            }
            tables.Clear();
        }

        CheckContainer();

        // Scrolls back to the top after the rebuild.
        scrollViewContainer.anchoredPosition = new Vector2(scrollViewContainer.anchoredPosition.x, 0);
    }

    private void CheckContainer()//检查容器
    {
        // Each rebuild starts from the top gap; the section order here is the order the sections
        // appear in.
        height = offset;
        CheckFreeBall();
        CheckCoinBall();
        CheckAdBall();
        FixSize();//固定Size和position
    }

    private void FixSize()
    {
        // Adds 200 of space below the last section.
        height += 200;
        scrollViewContainer.sizeDelta = new Vector2(scrollViewContainer.sizeDelta.x, height);
        int count = scrollViewContainer.childCount;
        float halfHeight = height * 0.5f;
        for (int i = 0; i < count; i++)
        {
            Transform child = scrollViewContainer.GetChild(i);
            Vector2 v = (child.transform as RectTransform).anchoredPosition + Vector2.zero;
            // Positions were given as negative distances from the top, so adding half the height
            // expresses them relative to the container's middle. For example, with a height of
            // 1000, a header at -20 ends up at 480.
            v.y += halfHeight;
            (child.transform as RectTransform).anchoredPosition = v;
        }
    }

    private void CheckCoinBall()
    {
        ShopItemDetail[] list = ValueManager.Instance.shopSkinDetail;
        if (list.Length != 0)
        {
            CreateTable("COIN BALLS");
            CreateCells(list, ShopCellState.coin);
        }
    }

    private void CheckAdBall()
    {
        ShopItemDetail[] list = ValueManager.Instance.shopADSkinDetail;
        if (list.Length != 0)
        {
            CreateTable("AD BALLS");
            CreateCells(list, ShopCellState.ad);
        }
    }



    /// <summary>
    /// Refreshes only the first cell, scanning from the end, that is marked chosen and has an id
    /// other than `id`. At most one other cell is updated.
    /// </summary>
    public void UpdateOthers(int id)
    {
        for (int i = cells.Count - 1; i >= 0; i--)
        {
            if (cells[i].choose && cells[i].data.id != id)
            {
                cells[i].UpdateShow();
                break;
            }
        }
    }
    //解锁的免费球展示出来
    private void CheckFreeBall()
    {
        // Free and sign-in skins are merged into one section, listing only the unlocked ones, free
        // skins first.
        List<ShopItemDetail> list = new List<ShopItemDetail>();

        ShopItemDetail[] freeSkins = ValueManager.Instance.freeSkinDetail;
        ShopItemDetail[] signinSkins = ValueManager.Instance.sighinSkinDetail;
        //免费球
        for (int i = 0; i < freeSkins.Length; i++)
        {
            if (GlobalValue.isBallUnlocked(freeSkins[i].id))
            {
                list.Add(freeSkins[i]);
            }
        }
        //签到所有
        for (int i = 0; i < signinSkins.Length; i++)
        {
            if (GlobalValue.isBallUnlocked(signinSkins[i].id))
            {
                list.Add(signinSkins[i]);
            }
        }
        //有才展示
        if (list.Count > 0)
        {
            CreateTable("FREE BALLS");
            CreateCells(list.ToArray(), ShopCellState.free);
        }
    }

    private void CreateCells(ShopItemDetail[] list, ShopCellState state)
    {

        List<ShopItemDetail> lockedList = new List<ShopItemDetail>();

        int count = list.Length;
        for (int i = 0; i < count; i++)
        {
            if (!GlobalValue.isBallUnlocked(list[i].id))//如果是没有解锁的，放进去templist里面
            {
                lockedList.Add(list[i]);
            }
        }

        // Cells keep the data order unless a locked ball exists; then one locked ball chosen at
        // random is moved to the front.
        ShopItemDetail[] orderedList = list;

        if (lockedList.Count > 0)//如果有没解锁的球
        {
            //随机找一个没有解锁了的球放到最前面
            ShopItemDetail randomBall = lockedList[Random.Range(0, lockedList.Count)];
            List<ShopItemDetail> slist = new List<ShopItemDetail>(list);
            // `Remove` then `Insert` keeps the length equal to `count`, so the loop below never
            // reads past the reordered array.
            slist.Remove(randomBall);
            slist.Insert(0, randomBall);
            orderedList = slist.ToArray();
        }
        int k = 0;
        for (int i = 0; i < count; i++)
        {
            // Starts a new row after every four cells and moves the cursor down by 230, the row
            // pitch.
            if ((i - k * 4) >= 4)
            {
                k++;
                height += 230;
            }
            // Columns are 152 apart and centred on zero: x is -228, -76, 76 or 228. For example,
            // the sixth cell (i = 5) is in row 1, column 1, at x = -76.
            float x = -228 + (i - k * 4) * 152;
            float y = -height;
            UI_ShopCell cell = Pool.Spawn("UI_ShopCell", scrollViewContainer).GetComponent<UI_ShopCell>();
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = Vector3.one;
            (cell.transform as RectTransform).anchoredPosition = new Vector2(x, y);
            cell.InitData(orderedList[i], state);

            cells.Add(cell);
        }
        // Reserves the height of the last row, plus the gap, before the next section.
        height += 230;
        height += offset;
    }

    private void CreateTable(string table)
    {
        GameObject tableCell = Pool.Spawn("UI_ShopTable", scrollViewContainer);
        tableCell.transform.localPosition = Vector3.zero;
        (tableCell.transform as RectTransform).anchoredPosition = new Vector2(0, -height);
        tableCell.transform.localScale = Vector3.one;
        tableCell.GetComponent<UI_ShopTable>().lable.text = table;
        tables.Add(tableCell);
        // The header takes 55 units plus the gap, so its cells start 75 below it.
        height += 55 + offset;
    }

    private void PlayAddSound()
    {
        SoundManager.PlaySfx(SoundManager.Instance.soundAddCounts);
    }

    private void OnWatchAdGetCoinsClick()
    {
        SoundManager.Click();
        BaiduAds.videoAd.Show(
            (bool watchDone) =>
            {
                if (watchDone)
                {
                    MobileManager.EventLabel("shop_coin", "shop_coin");
                    // The shop hides itself directly before the reward panel opens.
                    Instance.gameObject.SetActive(false);
                    ValueManager.Instance.watchAdAddGoldNum = 50;
                    // Setting the circle flag to 1 marks that this reward does not restart the
                    // game. The same flag is also read by `Panel_NewBall`.
                    GlobalValue.m_IsClickCompeteCircle = 1;
                    UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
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
