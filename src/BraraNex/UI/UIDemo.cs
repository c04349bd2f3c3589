/*
 * Demo component that, in Start, wires logging listeners to the assigned buttons, one drag control
 * and a test panel. Button events are also appended to an on-screen text, so they can be watched
 * live. Trace output is switched on in Awake, before any listener is registered. tipText must be
 * assigned, because CleanTip and every button listener write to it without a check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BraraNex.UI
{
    public class UIDemo : MComponent
    {
        public Text tipText;
        public UIButton ScaleButton;
        public UIButton ImageButton;
        public UIButton ColorButton;
        public UIButton ForbiddenButton;

        public UIDrag dragIsStuck;
        public UIDrag drag;

        public TestPanel panel;

        void InitButtons()
        {
            AddButtonEvents(ScaleButton);
            AddButtonEvents(ForbiddenButton);
        }

        /// <summary>
        /// Unity's bool conversion skips unassigned or destroyed buttons. Each listener logs the
        /// event and appends a new line to tipText, so the text keeps growing until CleanTip
        /// empties it.
        /// </summary>
        void AddButtonEvents(UIButton button)
        {
            if (button)
            {
                button.onClick.AddListener(() => {
                    Trace.Log(button.name + " 点击");
                    tipText.text = tipText.text + "\n" + button.name + " 点击";
                });

                button.onDown.AddListener(() => {
                    Trace.Log(button.name + " 按下");
                    tipText.text = tipText.text + "\n" + button.name + " 按下";
                });

                // onUp receives whether the pointer was released inside the button, and that value
                // is logged and shown.
                button.onUp.AddListener((isInside) => {
                    Trace.Log(button.name + " 抬起，是否在按钮范围内", isInside);
                    tipText.text = tipText.text + "\n" + button.name + " 抬起，是否在按钮范围内 " + isInside;
                });

                button.onRollOver.AddListener(() => {
                    Trace.Log(button.name + " 移入");
                    tipText.text = tipText.text + "\n" + button.name + " 移入";
                });

                button.onRollOut.AddListener(() => {
                    Trace.Log(button.name + " 移出");
                    tipText.text = tipText.text + "\n" + button.name + " 移出";
                });
            }
        }

        /// <summary>
        /// Listeners are attached only when dragIsStuck is assigned. Trace.Log gets the object name
        /// and the label as separate arguments here, unlike the button handlers.
        /// </summary>
        void InitDrag()
        {
            if (dragIsStuck)
            {
                dragIsStuck.onDragBegin.AddListener(() => {
                    Trace.Log(dragIsStuck.name, " 拖拽开始");
                });

                dragIsStuck.onDragFinish.AddListener(() => {
                    Trace.Log(dragIsStuck.name, " 拖拽结束");
                });

                dragIsStuck.onDragMove.AddListener(() => {
                    Trace.Log(dragIsStuck.name, " 拖拽中");
                });
            }
        }

        void InitPanel()
        {
            panel?.onOpenFinish.AddListener(() => { Trace.Log("界面打开完毕"); });
            panel?.onOpenStart.AddListener(() => { Trace.Log("界面打开准备"); });
            panel?.onCloseStart.AddListener(() => { Trace.Log("界面关闭准备"); });
            panel?.onCloseFinish.AddListener(() => { Trace.Log("界面关闭完毕"); });
        }

        public void OpenPanel()
        {
            panel?.OpenPanel();
        }

        public void OpenPanelInPosition()
        {
            // Opens the panel at anchored position (150, -150) instead of letting it use its
            // default placement.
            panel?.OpenPanel(new Vector2(150, -150));
        }

        protected override void Awake()
        {
            base.Awake();
            // Enabled in Awake so logging is already on when Start registers the listeners.
            Trace.enable = true;
        }

        // Use this for initialization
        void Start()
        {
            // Clears the tip before registering listeners, so only events from this run are shown.
            CleanTip();
            InitButtons();
            InitDrag();
            InitPanel();
        }

        public void CleanTip()
        {
            tipText.text = "";
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
