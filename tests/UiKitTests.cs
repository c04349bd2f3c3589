/*
 * Exercises the UI kit in the demo scene: button taps and press effects, dragging with pull-back,
 * panel open and close effects, and panel lookup through UIPanelManager. Most steps go through the
 * Do command helper. The press-effect test instead calls OnPointerDown and OnPointerUp directly
 * and advances time with Player.Run or Player.Step. Player.log is cleared before each sequence
 * whose logged events are compared.
 */
using System.Linq;
using BraraNex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UiKitTests : Game
    {
        /// <summary>
        /// A single pointer event built with no event system, reused for every direct press and
        /// release.
        /// </summary>
        static readonly PointerEventData Left = new PointerEventData(null);

        [Fact]
        public void Tapping_A_Button_Fires_Down_Up_Click_In_Order_And_A_Forbidden_One_Nothing()
        {
            LoadDemo();
            Do("tap UIDemo/ScaleButton");
            // The demo adds each event to the tip text after a newline, so the expected string
            // starts with one.
            Assert.Equal("\nScaleButton 按下\nScaleButton 抬起，是否在按钮范围内 True\nScaleButton 点击", Get<Text>("UIDemo/Tip").text);
            Player.log.Clear();
            Do("tap UIDemo/ForbiddenButton");
            Assert.Empty(Player.log);
            Assert.DoesNotContain("Forbidden", Get<Text>("UIDemo/Tip").text);
            // Nor does one that is not interactable.
            Get<UIButton>("UIDemo/ScaleButton").interactable = false;
            Get<Text>("UIDemo/Tip").text = "";
            Do("tap UIDemo/ScaleButton");
            Assert.DoesNotContain("点击", Get<Text>("UIDemo/Tip").text);
        }

        [Fact]
        public void Press_Effects_Play_And_Are_Undone()
        {
            LoadDemo();
            var scale = Get<UIButton>("UIDemo/ScaleButton");
            scale.OnPointerDown(Left);
            Player.Run(0.2f);
            // After 0.2 seconds of holding, the shrink must reach 0.9 scale, checked to three
            // decimals.
            Assert.Equal(0.9f, scale.transform.localScale.x, 3);
            // A release and a new press before the shrink ends still shrink from the normal size.
            scale.OnPointerUp(Left);
            // Only one frame passes, so the release's grow has barely started when the second
            // press begins.
            Player.Step();
            scale.OnPointerDown(Left);
            Player.Run(0.2f);
            Assert.Equal(0.9f, scale.transform.localScale.x, 3);
            scale.OnPointerUp(Left);
            Player.Run(0.2f);
            Assert.Equal(1f, scale.transform.localScale.x, 3);

            var color = Get<Image>("UIDemo/ColorButton");
            color.GetComponent<UIButton>().OnPointerDown(Left);
            Player.Run(0.2f);
            // The colour button lowers its red channel to 0.7 while held and returns to exactly
            // white once released.
            Assert.Equal(0.7f, color.color.r, 3);
            color.GetComponent<UIButton>().OnPointerUp(Left);
            Player.Run(0.2f);
            Assert.Equal(Color.white, color.color);

            var image = Get<UIButton>("UIDemo/ImageButton");
            Sprite normal = image.GetComponent<Image>().sprite;
            image.OnPointerDown(Left);
            // The image button swaps sprites at once, with no time step, and on release restores
            // the very same Sprite object.
            Assert.Equal("Pressed", image.GetComponent<Image>().sprite.name);
            image.OnPointerUp(Left);
            Assert.Same(normal, image.GetComponent<Image>().sprite);
        }

        [Fact]
        public void Dragging_Moves_The_Part_And_A_Stuck_One_Is_Pulled_Back_Inside()
        {
            LoadDemo();
            // Screen and canvas are both 720x1280: a pixel is a canvas unit.
            var free = Get<RectTransform>("UIDemo/Drag");
            // The pointer moves by (-300, 100); with one pixel per canvas unit, the part must move
            // by the same amount and end at (-450, 100).
            Player.Drag(free.gameObject, new Vector2(210, 640), new Vector2(-90, 740));
            Player.Run(1f);
            Assert.Equal(new Vector2(-450, 100), free.anchoredPosition);

            var stuck = Get<RectTransform>("UIDemo/DragIsStuck");
            float atFinish = 0;
            stuck.GetComponent<UIDrag>().onDragFinish.AddListener(() => atFinish = stuck.anchoredPosition.x);
            Player.log.Clear();
            // This drag goes 300 to the right; the finish listener records x at release, which
            // separates the pointer-following position from the pulled-back one.
            Player.Drag(stuck.gameObject, new Vector2(510, 640), new Vector2(810, 640));
            Player.Run(1f);
            // It follows the pointer out to 450, then slides back until its right edge meets the layer's.
            Assert.Equal(450f, atFinish, 3);
            Assert.Equal(new Vector2(285, 0), stuck.anchoredPosition);
            // Expected log: one start line, five moving lines, then one end line, and nothing
            // else.
            Assert.Equal(new[] { "DragIsStuck, 拖拽开始" }.Concat(Enumerable.Repeat("DragIsStuck, 拖拽中", 5)).Append("DragIsStuck, 拖拽结束"), Player.log);
        }

        [Fact]
        public void A_Panel_Opens_And_Closes_Through_Each_Effect_With_Its_Four_Events()
        {
            LoadDemo();
            TestPanel panel = Get<UIDemo>("UIDemo").panel;
            // Every PanelEffectType value is used for both showing and hiding, so an added effect
            // is covered without changing the test.
            foreach (PanelEffectType kind in System.Enum.GetValues(typeof(PanelEffectType)))
            {
                panel.showEffect = panel.hideEffect = kind;
                Player.log.Clear();
                Do("tap UIDemo/OpenPanel");
                Assert.True(Shown("TestPanel"), kind.ToString());
                // Whatever the effect, an open panel must rest at zero offset, full alpha and unit
                // scale.
                Assert.Equal(Vector2.zero, panel.rectTransform.anchoredPosition);
                Assert.Equal(1f, panel.alpha);
                Assert.Equal(Vector3.one, panel.transform.localScale);
                Do("tap UIDemo/ClosePanel");
                Assert.False(Shown("TestPanel"), kind.ToString());
                // Each round must log exactly these four lines in this order, two while opening
                // and two while closing.
                Assert.Equal(new[] { "界面打开准备", "界面打开完毕", "界面关闭准备", "界面关闭完毕" }, Player.log);
            }
        }

        [Fact]
        public void OpenPanelInPosition_Opens_At_150_Minus_150()
        {
            LoadDemo();
            Do("tap UIDemo/OpenPanelInPosition");
            Assert.Equal(new Vector2(150, -150), Get<RectTransform>("TestPanel").anchoredPosition);
        }

        [Fact]
        public void PanelManager_Show_Opens_The_Named_Panel_And_Logs_An_Unknown_Name()
        {
            LoadDemo();
            // Show must return the panel instance already in the scene, and one second of running
            // lets it finish opening.
            Assert.Same(Get<UIDemo>("UIDemo").panel, UIPanelManager.Show<TestPanel>("TestPanel"));
            Player.Run(1f);
            Assert.Equal("TEST PANEL", Get<Text>("TestPanel/Title").text);
            // An unknown name gives null plus an error line in the log.
            Assert.Null(UIPanelManager.Show<UIPanel>("Panel_Nope"));
            Assert.Contains("[Error] UIPanelManager: no panel Panel_Nope", Player.log);
        }
    }
}
