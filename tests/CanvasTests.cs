/*
 * Checks the canvas helpers against a simulated screen. UICanvas.CreateUI builds the UI root, and
 * then the tests compare uiSize, Utils.GetContainerSize, UIToCanvasPoint and TouchToUGUI with
 * sizes worked out from the 720 by 1280 reference resolution. ArrayHelper and Trace are checked
 * through the lines they leave in Player.log, which Player.Reset empties before each test, so
 * every assert sees only that test's output.
 */
using System;
using BraraNex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CanvasTests : Game
    {
        [Fact]
        public void CreateUI_On_A_Fresh_Start_Builds_Layer_Camera_And_EventSystem()
        {
            // An empty log shows that a clean build writes no warning or error.
            UICanvas.CreateUI();
            Assert.Empty(Player.log);
            Assert.Same(Find("UI/UICanvas/uiLayer").transform, UICanvas.Instance.uiLayer);
            Assert.Same(Get<Camera>("UI/UICanvas/uiCamera"), UICanvas.Instance.canvas.worldCamera);
            Assert.NotNull(Get<EventSystem>("EventSystem"));
            // Without a SetScreen call, the asserted size is exactly the reference resolution.
            Assert.Equal(new Vector2(720, 1280), UICanvas.Instance.uiSize);
        }

        [Fact]
        public void UiSize_Keeps_The_Matched_Side_And_Takes_Off_The_Layer_Inset()
        {
            // Matched by width (the default of 0): the scale is 1080 / 720 = 1.5, so the height is
            // 2340 / 1.5 = 1560.
            Player.SetScreen(1080, 2340);
            UICanvas.CreateUI();
            Assert.Equal(new Vector2(720, 1560), UICanvas.Instance.uiSize);

            // A canvas matched by height, with a 20 wide right inset on its layer.
            var go = new GameObject("HeightCanvas");
            // The object starts inactive so that scaler, canvas and layer are all set before the
            // canvas wakes and works out its size.
            go.SetActive(false);
            var scaler = go.AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(720, 1280);
            scaler.matchWidthOrHeight = 1;
            var canvas = go.AddComponent<UICanvas>();
            canvas.canvasScaler = scaler;
            canvas.uiLayer = new GameObject("Layer").AddComponent<RectTransform>();
            canvas.uiLayer.offsetMax = new Vector2(-20, 0);
            go.SetActive(true);
            // Matched by height, the scale is 2340 / 1280 = 1.828, so the width is 1080 / 1.828 ≈
            // 590.8, and the 20 inset brings it to ≈ 570.8.
            Assert.Equal(1080 / (2340 / 1280f) - 20, canvas.uiSize.x, 2);
            Assert.Equal(1260f, canvas.uiSize.y, 2);
        }

        [Fact]
        public void GetContainerSize_Follows_The_Match_Mode()
        {
            Player.SetScreen(1080, 2340);
            var scaler = new GameObject("Scaler").AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(720, 1280);
            var byWidth = new Vector2(720, 1560);
            var byHeight = new Vector2(1080 / (2340 / 1280f), 1280);
            // Match 0 keeps width at 720, and the height follows the screen ratio: 2340 / 1.5 =
            // 1560.
            Assert.Equal(byWidth, Utils.GetContainerSize(scaler));
            scaler.matchWidthOrHeight = 1;
            Assert.Equal(byHeight, Utils.GetContainerSize(scaler));
            scaler.matchWidthOrHeight = 0.5f;
            // A mixed match value gives no container size at all, only zero.
            Assert.Equal(Vector2.zero, Utils.GetContainerSize(scaler));
            // Expand keeps the smaller ratio's side (width here), shrink the larger one's.
            scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            // The width ratio is 1080 / 720 = 1.5 and the height ratio is 2340 / 1280 = 1.83.
            Assert.Equal(byWidth, Utils.GetContainerSize(scaler));
            scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Shrink;
            Assert.Equal(byHeight, Utils.GetContainerSize(scaler));
        }

        [Fact]
        public void TouchToUGUI_And_UIToCanvasPoint_Give_Canvas_Units()
        {
            // 1080 / 720 and 1920 / 1280 both equal 1.5, so both axes share the same scale.
            Player.SetScreen(1080, 1920);
            UICanvas.CreateUI();
            var dot = new GameObject("Dot").AddComponent<RectTransform>();
            dot.SetParent(UICanvas.Instance.uiLayer, false);
            dot.anchoredPosition = new Vector2(100, 200);
            // Inside uiLayer, the canvas point equals the anchored position unchanged.
            Vector2 point = Utils.UIToCanvasPoint(dot);
            Assert.Equal(100f, point.x, 2);
            Assert.Equal(200f, point.y, 2);
            // The pointer ends at (540, 480) screen pixels: 1.5 pixels a canvas unit.
            Player.Drag(dot.gameObject, Vector2.zero, new Vector2(540, 480));
            // 540 / 1.5 = 360 and 480 / 1.5 = 320.
            Assert.Equal(new Vector2(360, 320), Utils.TouchToUGUI(UICanvas.Instance.canvasScaler));
        }

        [Fact]
        public void ArrayHelper_Adds_And_Deletes_Only_Within_Range()
        {
            int[] array = null;
            // Adding to a null array creates it, so no allocation is needed up front.
            ArrayHelper.AddArrayElement(ref array, 1);
            ArrayHelper.AddArrayElement(ref array, 2);
            ArrayHelper.AddArrayElement(ref array, 3);
            Assert.Equal(new[] { 1, 2, 3 }, array);
            // Index 1 removes the value 2 and closes the gap, keeping order.
            ArrayHelper.DeleteArrayElement(ref array, 1);
            Assert.Equal(new[] { 1, 3 }, array);
            int[] before = array;
            // Index 2 equals the new length of 2, so it is out of range, as is -1.
            ArrayHelper.DeleteArrayElement(ref array, 2);
            ArrayHelper.DeleteArrayElement(ref array, -1);
            // Both bad deletes leave the very same array object and only log a warning each.
            Assert.Same(before, array);
            Assert.Equal(new[] { "[Warning] invalid index in DeleteArrayElement: 2", "[Warning] invalid index in DeleteArrayElement: -1" }, Player.log);
        }

        [Fact]
        public void Trace_Joins_Its_Messages_With_Commas_And_Is_Silent_When_Disabled()
        {
            // Values are joined with commas with no spaces, and a bool prints as True.
            Trace.Log("a", 1, true);
            Trace.LogWarning("w", 2);
            // Once disabled, even errors and exceptions are dropped, not only plain logs.
            Trace.enable = false;
            Trace.Log("hidden");
            Trace.LogError("hidden");
            Trace.LogException(new Exception("hidden"));
            Assert.Equal(new[] { "a,1,True", "[Warning] w,2" }, Player.log);
        }
    }
}
