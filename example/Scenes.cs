/*
 * Builds the game and demo scenes in code for a console-driven Unity player. Each builder switches
 * off the object named UI while the interface is assembled, creates its root objects through Root
 * so they start inactive, and fills in component fields and button listeners. It then calls Load,
 * which activates those roots in creation order before switching the UI back on. Because of this,
 * the components on the roots wake only after their fields are set. Pool templates come from
 * Prefab, which never joins the Load list. The Ui, Label, Image, Button and Panel helpers give
 * each UI object a RectTransform under a parent, and Set writes private inspector values by
 * reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using BraraNex.demo;
using BraraNex.PoolManager;
using BraraNex.UI;
using BraraNex.UI.Tools;
using Com.LuisPedroFonseca.ProCamera2D;
using Com.LuisPedroFonseca.ProCamera2D.Platformer;
using MagicArsenal;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scenes a Unity project would load, built in code: objects, inspector values and the
    /// buttons' onClick wiring. Objects are built inactive and woken together, as a scene loads.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// A small shared palette. Green and Grey pair up as the chosen/open and unchosen/closed
        /// states of the mode buttons and setting switches. Gold appears in one shop colour set, a
        /// turntable border and the sign-in cover colours. Dark is the unchosen mode text colour.
        /// </summary>
        static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f);
        static readonly Color Green = new Color(0.2f, 0.8f, 0.3f);
        static readonly Color Gold = new Color(1f, 0.8f, 0.1f);
        static readonly Color Dark = new Color(0.1f, 0.1f, 0.1f);

        /// <summary>
        /// The menu scene: managers, pools, the HUD and every panel. Panels are opened by name
        /// with UIPanelManager (the HUD buttons, or the game loop, which is not in this code).
        /// </summary>
        public static void BuildGame()
        {
            UICanvas.CreateUI();
            // GameObject.Find only returns active objects, so the UI root is looked up before it
            // is switched off. This kept reference is what Load later uses to turn it back on.
            GameObject ui = GameObject.Find("UI");
            // With the UI root off, anything built under it is not woken by AddComponent while its
            // fields are still empty; Load turns it on again last.
            ui.SetActive(false);
            Transform layer = UICanvas.Instance.uiLayer;

            // ValueManager is the first root registered, so in Load its Awake runs before every
            // other root's, with the shop, sign-in and level data below already in place.
            var values = Root("ValueManager").AddComponent<ValueManager>();
            // Ball(id, cost, ads) fills id, cost and needAdNums: Ball(3, 200) is id 3 costing 200
            // with needAdNums 0. The ad entries cost 0 with needAdNums 2 and 3, and the free
            // entries cost 0.
            values.shopSkinDetail = new[] { Ball(3, 200), Ball(4, 300), Ball(5, 400), Ball(6, 500) };
            values.shopADSkinDetail = new[] { Ball(7, 0, 2), Ball(8, 0, 3) };
            values.freeSkinDetail = new[] { Ball(1, 0), Ball(2, 0) };
            values.sighinSkinDetail = new[] { Ball(9, 0) };
            values.signinRewardList = new SigninDetail[7];
            // Seven sign-in days: day i+1 gets num (i+1)*10, so 10 on day one up to 70 on day
            // seven. Only index 6 gets skin 9, the same id listed in sighinSkinDetail; every other
            // day gets -1.
            for (int i = 0; i < 7; i++)
                values.signinRewardList[i] = new SigninDetail { num = (i + 1) * 10, skin = i == 6 ? 9 : -1 };
            // The chained assignment gives all three path groups one shared empty array, so no
            // group holds any weighted path.
            values.pathGroup1 = values.pathGroup2 = values.pathGroup3 = new WeightedPath[0];
            // These fields are private, so they go through Set. Their names must match
            // ValueManager's declarations exactly, or GetField returns null and the call throws.
            Set(values, "m_TestPathPoolName", new string[0]);
            // Each Level(from, to, deep) stores its range as a Vector2: Level(6, 10, 5) gives
            // levels (6, 10) with deep 5. The ranges 1-5, 6-10 and 11-99 follow on without gaps or
            // overlaps.
            Set(values, "m_LevelDetails", new[] { Level(1, 5, 3), Level(6, 10, 5), Level(11, 99, 8) });
            Set(values, "m_PathActiveList", new[] { new PathShowLevel { pathID = "jump", level = 2 }, new PathShowLevel { pathID = "boost", level = 4 } });

            // These three roots get their components with no fields set; they still wake at this
            // point in the Load order, between ValueManager and SoundManager.
            Root("BaiduAds").AddComponent<BaiduAds>();
            Root("UmengSDK").AddComponent<UmengSDK>();
            Root("UmengLifeCycle").AddComponent<UmengAndroidLifeCycleCallBack>();
            // Two AudioSources on one object keep music and effects apart. Resources.Load gives
            // null for a clip that is not in a Resources folder, which leaves that field empty
            // rather than failing here.
            var sound = Root("SoundManager").AddComponent<SoundManager>();
            sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
            sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
            sound.soundClick = Resources.Load<AudioClip>("Sound/Click");
            sound.soundAddCounts = Resources.Load<AudioClip>("Sound/AddCounts");
            // GameManager and MenuManager wake after ValueManager and SoundManager because Load
            // wakes roots in the order Root created them.
            Root("GameManager").AddComponent<GameManager>();
            var menu = Root("MenuManager").AddComponent<MenuManager>();
            var ball = Root("Ball");
            // The MeshRenderer is added before BallController, so the renderer already exists when
            // the controller wakes.
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<BallController>();

            // Pool entries are keyed by name string, and the templates come from Prefab, so they
            // stay inactive and outside the Load list.
            var pools = Root("PoolContainer").AddComponent<PoolContainer>();
            pools.m_Items = new[]
            {
                PoolDetail.SetData("UI_ShopCell", ShopCellPrefab()),
                PoolDetail.SetData("UI_ShopTable", ShopTablePrefab()),
                PoolDetail.SetData("UI_TIP", TipPrefab()),
                PoolDetail.SetData("UIJumpGold", JumpGoldPrefab()),
                PoolDetail.SetData("UIJumpScorePrefab", JumpScorePrefab()),
            };

            // The HUD is built before the panels, so it sits earlier in the layer's sibling order.
            // Because uGUI draws later siblings on top, panels cover it.
            BuildHud(layer);
            // MenuManager is handed all ten panels, each of which its builder also parents under
            // the same layer.
            menu.panels = new UIPanel[]
            {
                ShopPanel(layer), SigninPanel(layer), TurntablePanel(layer), NewBallPanel(layer),
                RewardPanel(layer), PausePanel(layer), RevivePanel(layer), CompletePanel(layer),
                SettingPanel(layer), SignPanel(layer),
            };

            // Load runs only after every field and listener above has been set.
            Load(ui);
        }

        static void BuildHud(Transform layer)
        {
            Transform hud = Ui("HUD", layer).transform;
            // The coin count is a Text child named Count that starts at 0.
            var coins = Ui("Coins", hud, new Vector2(250, 580)).AddComponent<UI_Diamond>();
            coins.diamond = Label("Count", coins.transform, "0");

            // A null onClick means Button adds no listener; the only thing attached to this button
            // afterwards is the UI_WatchADGetGold component.
            var watch = Button("WatchADGetGold", hud, null, "+50", new Vector2(-250, 480));
            watch.gameObject.AddComponent<UI_WatchADGetGold>();

            var wheel = Button("TurntableBtn", hud, null, "WHEEL", new Vector2(-250, 380)).gameObject.AddComponent<UI_TurntableBtn>();
            // This UIButton is the one Button added to this same object, found with GetComponent.
            wheel.m_TurntableBtn = wheel.GetComponent<UIButton>();
            // Three ColorTurntable entries with white, Gold and red borders, next to a single
            // border Image.
            wheel.m_ColorTurntable = new[] { new ColorTurntable { border = Color.white }, new ColorTurntable { border = Gold }, new ColorTurntable { border = Color.red } };
            wheel.borders = new[] { Image("Border", wheel.transform) };
            wheel.m_BelowBG = Ui("BelowBG", wheel.transform).GetComponent<RectTransform>();
            wheel.m_OnBG = Ui("OnBG", wheel.transform).GetComponent<RectTransform>();
            wheel.m_Points = Ui("Points", wheel.transform).GetComponent<RectTransform>();

            // The two mode buttons differ only in isNormalMode, label and x position: -100 for
            // normal, 100 for endless.
            ModeButton("NormalMode", hud, true, new Vector2(-100, 300));
            ModeButton("EndlessMode", hud, false, new Vector2(100, 300));

            var bar = Ui("LevelProgress", hud, new Vector2(0, 580)).AddComponent<UI_LevelProgressBar>();
            bar.currentLevel = Label("Current", bar.transform, "Lv1");
            bar.nextLevel = Label("Next", bar.transform, "Lv2");
            bar.bar = Image("Bar", bar.transform).rectTransform;
            bar.point = Image("Point", bar.transform).rectTransform;
            // The point's two ends lie 300 units apart, at x -150 and 150.
            bar.startPoint = new Vector2(-150, 0);
            bar.endPoint = new Vector2(150, 0);

            // Each HUD button opens a panel by the same string its builder gives the panel object,
            // so a rename in one place needs the same rename here.
            Button("ShopButton", hud, () => UIPanelManager.Show<Panel_Shop>("Panel_Shop"), "SHOP", new Vector2(-200, -500));
            Button("SettingButton", hud, () => UIPanelManager.Show<Panel_Setting>("Panel_Setting"), "SETTING", new Vector2(0, -500));
            Button("SignButton", hud, () => UIPanelManager.Show<UIPanelSign>("Panel_Sign"), "REWARDS", new Vector2(200, -500));
            Button("PauseButton", hud, () => UIPanelManager.Show<Panel_Pause>("Panel_Pause"), "II", new Vector2(280, 620));
        }

        static void ModeButton(string name, Transform parent, bool normal, Vector2 position)
        {
            var button = Button(name, parent, null, normal ? "NORMAL" : "ENDLESS", position);
            var mode = button.gameObject.AddComponent<UI_ModeChangeButton>();
            mode.isNormalMode = normal;
            mode.bg = button.GetComponent<Image>();
            // includeInactive true matters because the button can still be inactive in hierarchy
            // while the scene is built, and without it the search skips inactive children such as
            // the Text label.
            mode.test = button.GetComponentInChildren<Text>(true);
            mode.chooseImg = Green;
            mode.unchooseImg = Grey;
            mode.chooseText = Color.white;
            mode.unchooseText = Dark;
        }

        static Panel_Shop ShopPanel(Transform layer)
        {
            var shop = Panel<Panel_Shop>("Panel_Shop", layer);
            // Three border/choose pairs: white/Green, Green/Green and Grey/Gold.
            shop.colors = new[] { Colors(Color.white, Green), Colors(Green, Green), Colors(Grey, Gold) };
            shop.borders = new[] { Image("Border", shop.transform) };
            shop.title = Label("Title", shop.transform, "SHOP");
            shop.watchAdGetCoins = Button("WatchAdGetCoins", shop.transform, null, "+50 COINS");
            // Content sits under Scroll, so the container's path is Panel_Shop/Scroll/Content.
            shop.scrollViewContainer = Ui("Content", Ui("Scroll", shop.transform).transform).GetComponent<RectTransform>();
            CloseButton(shop);
            return shop;
        }

        static Panel_Signin SigninPanel(Transform layer)
        {
            // The object is named Panel_SignIn, with a capital I, and that exact string is what a
            // Show call must pass.
            var signin = Panel<Panel_Signin>("Panel_SignIn", layer);
            signin.days = new UI_SigninCell[7];
            for (int i = 0; i < 7; i++)
            {
                // Day cells are 90 units apart starting at x -270, so Day1 is at -270, Day4 at 0
                // and Day7 at 270.
                var cell = Ui("Day" + (i + 1), signin.transform, new Vector2(-270 + i * 90, 0)).AddComponent<UI_SigninCell>();
                cell.cover = Image("Cover", cell.transform);
                cell.shine = Image("Shine", cell.transform);
                cell.coverColor = new[] { Color.white, Gold };
                cell.dayText = Label("Day", cell.transform, "");
                cell.numText = Label("Num", cell.transform, "");
                cell.gotTip = Label("Got", cell.transform, "GOT").gameObject;
                cell.currentGetTip = Label("Current", cell.transform, "TODAY").gameObject;
                cell.getButton = Button("Get", cell.transform, null, "GET");
                signin.days[i] = cell;
            }
            signin.day7Btn = Button("Day7Gift", signin.transform, null, "DAY 7 GIFT", new Vector2(0, -150));
            signin.doubleGetBtn = Button("DoubleGet", signin.transform, null, "x2 VIDEO", new Vector2(0, -300));
            signin.countDownTime = Label("CountDown", signin.transform, "");
            signin.confirmTip = Label("ConfirmTip", signin.transform, "COME BACK TOMORROW").gameObject;
            signin.getTip = Label("GetTip", signin.transform, "CLAIM TODAY'S COINS").gameObject;
            CloseButton(signin);
            return signin;
        }

        static Panel_Turntable TurntablePanel(Transform layer)
        {
            var wheel = Panel<Panel_Turntable>("Panel_Turntable", layer);
            // This panel builds its own Spin, ADSpin and Close buttons with no listeners instead
            // of calling CloseButton, so none of them gets ClosePanel here.
            wheel._dial = Ui("Dial", wheel.transform).transform;
            wheel.m_TimeText = Label("TimeText", wheel.transform, "");
            wheel.m_TurntableBtn = Button("Spin", wheel.transform, null, "FREE SPIN");
            wheel.m_ADBtn = Button("ADSpin", wheel.transform, null, "VIDEO SPIN");
            wheel.m_CloseBtn = Button("Close", wheel.transform, null, "X");
            return wheel;
        }

        static Panel_NewBall NewBallPanel(Transform layer)
        {
            var panel = Panel<Panel_NewBall>("Panel_NewBall", layer);
            panel.lightBG = Image("Light", panel.transform).rectTransform;
            panel.ball = Ui("Ball", panel.transform).AddComponent<MeshRenderer>();
            panel.goldLayer = Label("GoldLayer", panel.transform, "BUY WITH COINS").gameObject;
            // Gold is a child of GoldLayer, so showing or hiding GoldLayer's object takes the
            // price text with it.
            panel.gold = Label("Gold", panel.goldLayer.transform, "");
            panel.adLayer = Label("AdLayer", panel.transform, "UNLOCK WITH A VIDEO").gameObject;
            panel.freeLayer = Label("FreeLayer", panel.transform, "FREE BALL").gameObject;
            panel.okLayer = Label("OkLayer", panel.transform, "YOU WON A BALL").gameObject;
            panel.button = Button("Get", panel.transform, null, "GET");
            panel.buttonClose = Button("Close", panel.transform, null, "NO THANKS");
            return panel;
        }

        static Panel_DiamondReward RewardPanel(Transform layer)
        {
            var reward = Panel<Panel_DiamondReward>("Panel_DiamondReward", layer);
            reward.amount = Label("Amount", reward.transform, "");
            reward.button = Button("Collect", reward.transform, null, "COLLECT", new Vector2(0, -200));
            return reward;
        }

        static Panel_Pause PausePanel(Transform layer)
        {
            var pause = Panel<Panel_Pause>("Panel_Pause", layer);
            pause.continueBtn = Button("Continue", pause.transform, null, "CONTINUE");
            pause.homeBtn = Button("Home", pause.transform, null, "HOME");
            pause.replayBtn = Button("Replay", pause.transform, null, "REPLAY");
            return pause;
        }

        static Panel_Revive RevivePanel(Transform layer)
        {
            var revive = Panel<Panel_Revive>("Panel_Revive", layer);
            revive.currentScore = Label("Score", revive.transform, "");
            revive.bestScore = Label("Best", revive.transform, "");
            // The countdown bar is an Image object that also carries a UIEnergyBar.
            revive.countTimeBar = Image("CountDown", revive.transform).gameObject.AddComponent<UIEnergyBar>();
            revive.point = Ui("Point", revive.transform).GetComponent<RectTransform>();
            revive.reviveBtn = Button("Revive", revive.transform, null, "REVIVE");
            revive.replayBtn = Button("Replay", revive.transform, null, "REPLAY");
            return revive;
        }

        static Panel_Complete CompletePanel(Transform layer)
        {
            var complete = Panel<Panel_Complete>("Panel_Complete", layer);
            complete.result = Label("Result", complete.transform, "");
            complete.menuBtn = Button("Menu", complete.transform, null, "MENU");
            return complete;
        }

        static Panel_Setting SettingPanel(Transform layer)
        {
            var setting = Panel<Panel_Setting>("Panel_Setting", layer);
            // The switches come from the enum values: each button is named by ToString and
            // labelled in upper case, so sound becomes a button named sound showing SOUND.
            var states = new[] { UI_SettingPart.State.sound, UI_SettingPart.State.music, UI_SettingPart.State.vibrate };
            setting.parts = new UI_SettingPart[states.Length];
            for (int i = 0; i < states.Length; i++)
            {
                // y = 100 - i*100 stacks the three switches at 100, 0 and -100.
                var button = Button(states[i].ToString(), setting.transform, null, states[i].ToString().ToUpper(), new Vector2(0, 100 - i * 100));
                var part = button.gameObject.AddComponent<UI_SettingPart>();
                part.state = states[i];
                part.button = button;
                part.buttonImage = button.GetComponent<Image>();
                part.switchNode = Image("Switch", button.transform).rectTransform;
                part.open = Green;
                part.close = Grey;
                // openX and closeX sit symmetrically at 40 and -40, paired with Green and Grey as
                // the open and close colours.
                part.openX = 40;
                part.closeX = -40;
                setting.parts[i] = part;
            }
            CloseButton(setting);
            return setting;
        }

        static UIPanelSign SignPanel(Transform layer)
        {
            var sign = Panel<UIPanelSign>("Panel_Sign", layer);
            // Two icon sprites and three state sprites are loaded by Resources path, and any one
            // that is missing stays null.
            sign.icons = new[] { Sprite("Sign/IconGold"), Sprite("Sign/IconSkin") };
            sign.images = new[] { Sprite("Sign/Current"), Sprite("Sign/Got"), Sprite("Sign/Locked") };
            sign.shopList = new UIPanelSign.ShopDetail[4];
            for (int i = 0; i < sign.shopList.Length; i++)
            {
                // Rewards are 150 units apart from x -225, at -225, -75, 75 and 225.
                Transform item = Ui("Reward" + (i + 1), sign.transform, new Vector2(-225 + i * 150, 0)).transform;
                // Only the fourth reward is a skin, with num 5. The first three are gold worth
                // (i+1)*50, that is 50, 100 and 150, and unlockDay runs from 1 to 4.
                bool skin = i == 3;
                sign.shopList[i] = new UIPanelSign.ShopDetail
                {
                    type = skin ? UIPanelSign.ShopDetail.ShopDetailType.skin : UIPanelSign.ShopDetail.ShopDetailType.gold,
                    num = skin ? 5 : (i + 1) * 50,
                    img = Image("Image", item),
                    icon = Image("Icon", item),
                    tip = Label("Tip", item, ""),
                    unlockDay = i + 1,
                };
            }
            sign.getRewardBtn = Button("GetReward", sign.transform, null, "CLAIM", new Vector2(0, -200));
            sign.countTimeText = Label("CountTime", sign.transform, "");
            CloseButton(sign);
            return sign;
        }

        static GameObject ShopCellPrefab()
        {
            // The cell template is inactive and outside the Load list, so Load never activates it.
            var cell = Prefab("UI_ShopCell").AddComponent<UI_ShopCell>();
            cell.border = Image("Border", cell.transform);
            cell.coinIcon = Image("CoinIcon", cell.transform).gameObject;
            cell.adIcon = Image("AdIcon", cell.transform).gameObject;
            // Cost and AdTimes are children of their icon objects, so toggling an icon also hides
            // or shows its text.
            cell.costText = Label("Cost", cell.coinIcon.transform, "");
            cell.adText = Label("AdTimes", cell.adIcon.transform, "");
            cell.mesh = Ui("Ball", cell.transform).AddComponent<MeshRenderer>();
            // Choose gets no label child, unlike Buy and Ad.
            cell.button = Button("Choose", cell.transform, null);
            cell.buyButton = Button("Buy", cell.transform, null, "BUY");
            cell.adButton = Button("Ad", cell.transform, null, "VIDEO");
            return cell.gameObject;
        }

        static GameObject ShopTablePrefab()
        {
            var table = Prefab("UI_ShopTable").AddComponent<UI_ShopTable>();
            table.lable = Label("Label", table.transform, "");
            return table.gameObject;
        }

        static GameObject TipPrefab()
        {
            var tip = Prefab("UI_TIP");
            // The tip template gets a CanvasGroup, UI_TIP and one Text child, and no UI_TIP field
            // is set here.
            tip.AddComponent<CanvasGroup>();
            tip.AddComponent<UI_TIP>();
            Label("Text", tip.transform, "");
            return tip;
        }

        static GameObject JumpGoldPrefab()
        {
            var coin = Prefab("UIJumpGold");
            coin.AddComponent<Image>();
            // UIJumpGold gets three sprites, Coin0 to Coin2, on an object that already has an
            // Image.
            coin.AddComponent<UIJumpGold>().sprites = new[] { Sprite("Coin/Coin0"), Sprite("Coin/Coin1"), Sprite("Coin/Coin2") };
            return coin;
        }

        static GameObject JumpScorePrefab()
        {
            var score = Prefab("UIJumpScorePrefab");
            // TextMeshProUGUI is added before UIJumpScorePrefab, so the text component already
            // exists when the latter is added.
            score.AddComponent<TextMeshProUGUI>();
            score.AddComponent<UIJumpScorePrefab>();
            return score;
        }

        /// <summary>
        /// The demo scene: UIDemo's buttons, drags and panel; BraraNexDemo; a pool of PoolTest
        /// sprites; the ProCamera2D toggles; the MagicArsenal light and rotation; RollingPart.
        /// </summary>
        public static void BuildDemo()
        {
            UICanvas.CreateUI();
            GameObject ui = GameObject.Find("UI");
            // As in BuildGame, the UI root is found while still active and then switched off until
            // Load.
            ui.SetActive(false);
            Transform layer = UICanvas.Instance.uiLayer;

            var demo = Ui("UIDemo", layer).AddComponent<UIDemo>();
            demo.tipText = Label("Tip", demo.transform, "", new Vector2(0, 500));
            demo.ScaleButton = Button("ScaleButton", demo.transform, null, "SCALE", new Vector2(-200, 300));
            demo.ImageButton = Button("ImageButton", demo.transform, null, "IMAGE", new Vector2(0, 300));
            // activeType is set after Button returns. The image type also gets a pressedSprite,
            // while the colour type does not.
            demo.ImageButton.activeType = UISelectable.ActiveType.image;
            demo.ImageButton.pressedSprite = Sprite("Demo/Pressed");
            demo.ColorButton = Button("ColorButton", demo.transform, null, "COLOR", new Vector2(200, 300));
            demo.ColorButton.activeType = UISelectable.ActiveType.color;
            demo.ForbiddenButton = Button("ForbiddenButton", demo.transform, null, "FORBIDDEN", new Vector2(0, 200));
            // This has to come after Button, which sets forbidden to false on every button it
            // makes.
            demo.ForbiddenButton.forbidden = true;
            demo.drag = Drag("Drag", demo.transform, false, new Vector2(-150, 0));
            demo.dragIsStuck = Drag("DragIsStuck", demo.transform, true, new Vector2(150, 0));
            // The test panel hangs off the layer rather than UIDemo, and it must exist before the
            // ClosePanel button below binds to it.
            demo.panel = Panel<TestPanel>("TestPanel", layer);
            Label("Title", demo.panel.transform, "TEST PANEL");
            Button("OpenPanel", demo.transform, demo.OpenPanel, "OPEN", new Vector2(-200, -300));
            Button("OpenPanelInPosition", demo.transform, demo.OpenPanelInPosition, "OPEN AT", new Vector2(0, -300));
            // demo.panel.ClosePanel binds the delegate to the panel instance assigned above, so
            // reordering these lines would bind to null.
            Button("ClosePanel", demo.transform, demo.panel.ClosePanel, "CLOSE", new Vector2(200, -300));
            Button("CleanTip", demo.transform, demo.CleanTip, "CLEAN", new Vector2(0, -400));

            var numbers = Ui("BraraNexDemo", layer).AddComponent<BraraNexDemo>();
            // Score is a TextMeshProUGUI rather than a Text, so Program's Show lists it in its
            // second, TextMeshProUGUI pass.
            numbers.text = Ui("Score", numbers.transform, new Vector2(0, 400)).AddComponent<TextMeshProUGUI>();
            Button("ChangeScore", numbers.transform, numbers.ChangeScoreValue, "+1000", new Vector2(-200, -500));
            Button("ArrayAdd", numbers.transform, numbers.ArrayAddElement, "ARRAY", new Vector2(0, -500));
            Button("JumpScore", numbers.transform, numbers.JumpScore, "SCORE", new Vector2(200, -500));

            // The sprite template is a plain inactive object with no RectTransform, made without
            // Prefab; Load never activates it.
            var sprite = new GameObject("PoolTest");
            sprite.SetActive(false);
            sprite.AddComponent<PoolTest>().m_Sprite = sprite.AddComponent<SpriteRenderer>();
            var pools = Root("PoolContainer").AddComponent<PoolContainer>();
            // PoolTest is the key the SpawnSprite button passes to Pool.Spawn, and it is the only
            // entry given the third SetData argument.
            pools.m_Items = new[]
            {
                PoolDetail.SetData("UIJumpScorePrefab", JumpScorePrefab()),
                PoolDetail.SetData("PoolTest", sprite, true),
            };
            Transform sprites = Root("Sprites").transform;
            Button("SpawnSprite", layer, () => Pool.Spawn("PoolTest", sprites), "SPAWN", new Vector2(-200, -600));
            // Remove takes the first child of Sprites and does nothing when Sprites has no
            // children.
            Button("RemoveSprite", layer, () => { if (sprites.childCount > 0) Pool.Remove(sprites.GetChild(0).gameObject); }, "REMOVE", new Vector2(200, -600));

            var camera = Root("Main Camera");
            camera.AddComponent<Camera>();
            var cinematics = camera.AddComponent<ProCamera2DCinematics>();
            // Two cinematic targets at (10, 5, 0) and (20, 5, 0), each with EaseInDuration 1 and
            // HoldDuration 1; the target objects are created active, outside Root.
            for (int i = 0; i < 2; i++)
            {
                var target = new GameObject("CinematicTarget" + (i + 1));
                target.transform.position = new Vector3(10 * (i + 1), 5, 0);
                cinematics.CinematicTargets.Add(new CinematicTarget { TargetTransform = target.transform, EaseInDuration = 1, HoldDuration = 1 });
            }
            camera.AddComponent<ProCamera2DTransitionsFX>();
            // ToggleCinematics is given the cinematics component made above, while
            // ToggleTransitionsFX gets no field set here.
            camera.AddComponent<ToggleCinematics>().Cinematics = cinematics;
            camera.AddComponent<ToggleTransitionsFX>();

            var light = Root("MagicLight");
            // The light starts at intensity 2, and MagicLightFade gets life 2.
            light.AddComponent<Light>().intensity = 2;
            light.AddComponent<MagicLightFade>().life = 2;
            var orb = Root("MagicOrb").AddComponent<MagicRotation>();
            orb.rotateVector = new Vector3(0, 90, 0);
            var wheel = Root("RollingWheel").AddComponent<RollingPart>();
            // Part is created at the scene root and then parented under RollingWheel, so it stays
            // inactive in hierarchy until RollingWheel wakes.
            wheel.rollingPart = new GameObject("Part").transform;
            wheel.rollingPart.SetParent(wheel.transform);

            Load(ui);
        }

        static UIDrag Drag(string name, Transform parent, bool inRect, Vector2 position)
        {
            // Drag areas are images with UIDrag, resized to 150x150 over Ui's 100x100 default.
            var drag = Image(name, parent).gameObject.AddComponent<UIDrag>();
            drag.isInRect = inRect;
            drag.GetComponent<RectTransform>().anchoredPosition = position;
            drag.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
            return drag;
        }

        // Building blocks ------------------------------------------------------------------

        static readonly List<GameObject> s_Roots = new List<GameObject>();

        /// <summary>
        /// Wakes the scene's roots in the order they were built, then the UI, as a scene loads.
        /// </summary>
        static void Load(GameObject ui)
        {
            // Activating a root runs Awake on its components there and then, so roots wake one
            // after another in the order Root added them.
            foreach (var root in s_Roots) root.SetActive(true);
            // Clearing the static list means a later build starts empty and does not reactivate
            // this scene's roots.
            s_Roots.Clear();
            // The UI root goes last, so the components on the roots have woken before anything
            // built under it.
            ui.SetActive(true);
        }

        /// <summary>
        /// A root object built inactive, so its Awake waits for the fields that the scene sets.
        /// </summary>
        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            // The object is switched off before any component is added, so AddComponent cannot
            // wake those components early.
            go.SetActive(false);
            s_Roots.Add(go);
            return go;
        }

        /// <summary>
        /// A prefab: an inactive root that never wakes; the pools wake its clones.
        /// </summary>
        static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            // The template gets a RectTransform, like the UI helpers' objects, but it is never
            // registered with Root.
            go.AddComponent<RectTransform>();
            return go;
        }

        static GameObject Ui(string name, Transform parent, Vector2 position = default)
        {
            var go = new GameObject(name);
            // Adding a RectTransform replaces the plain Transform, so go.transform is this
            // RectTransform from here on.
            var rect = go.AddComponent<RectTransform>();
            // worldPositionStays false keeps local values, so the anchoredPosition set below is
            // relative to the parent.
            go.transform.SetParent(parent, false);
            rect.sizeDelta = new Vector2(100, 100);
            rect.anchoredPosition = position;
            return go;
        }

        static T Panel<T>(string name, Transform layer) where T : UIPanel
        {
            var panel = Ui(name, layer).AddComponent<T>();
            // Panels are 600x900 instead of the 100x100 default. Background is added first, so as
            // the first child it is drawn under every later child.
            panel.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 900);
            Image("Background", panel.transform);
            return panel;
        }

        static Text Label(string name, Transform parent, string text, Vector2 position = default)
        {
            var label = Ui(name, parent, position).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Image Image(string name, Transform parent)
        {
            return Ui(name, parent).AddComponent<Image>();
        }

        /// <summary>
        /// A scene button: not forbidden, with its label and the onClick a scene would wire.
        /// </summary>
        static UIButton Button(string name, Transform parent, UnityAction onClick, string label = null, Vector2 position = default)
        {
            var go = Ui(name, parent, position);
            go.AddComponent<Image>();
            var button = go.AddComponent<UIButton>();
            // forbidden is always reset to false here, so callers that want a forbidden button
            // must set it after this returns.
            button.forbidden = false;
            // The label child is always named Text, so a button's caption sits at the button's
            // path plus /Text.
            if (label != null) Label("Text", go.transform, label);
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        static void CloseButton(UIPanel panel)
        {
            // Close sits at (250, 400), inside the top-right corner of a 600x900 panel whose
            // half-extents are 300 and 450, and it calls that panel's ClosePanel.
            Button("Close", panel.transform, panel.ClosePanel, "X", new Vector2(250, 400));
        }

        static Sprite Sprite(string path) => Resources.Load<Sprite>(path);
        static ShopItemDetail Ball(int id, int cost, int ads = 0) => new ShopItemDetail { id = id, cost = cost, needAdNums = ads };
        /// <summary>
        /// The range goes into a Vector2 with from in x and to in y.
        /// </summary>
        static LevelDetail Level(int from, int to, int deep) => new LevelDetail { levels = new Vector2(from, to), deep = deep };
        static Colors Colors(Color border, Color choose) => new Colors { border = border, choose = choose };

        /// <summary>
        /// Sets a private serialized field, as a scene's saved inspector value would.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            // Instance | NonPublic finds only instance fields declared on the target's own type,
            // not private ones from a base class. A wrong name makes GetField return null, and the
            // call then throws NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
