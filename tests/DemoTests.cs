/*
 * Loads the demo scene with LoadDemo, which builds it and runs one second, and then drives it
 * through taps, GUI button presses and simulated time. The tests check the demo's log output,
 * score text and a jump-score pop-up that returns to its pool. They also check camera cinematics
 * and transitions, and a light and two rotators that depend on scaled or unscaled time.
 */
using BraraNex.UI.Tools;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DemoTests : Game
    {
        [Fact]
        public void BraraNexDemo_Logs_Clock_Array_And_Flags_And_Shows_Score_And_PopUp()
        {
            LoadDemo();
            // Only the last two entries are compared, because the load logs other lines before
            // them.
            Assert.Equal(new[] { "34293:33:09", "00:01:51" }, Player.log.GetRange(Player.log.Count - 2, 2));
            Do("tap BraraNexDemo/ChangeScore");
            Assert.Equal("done", Player.log[^1]);
            Assert.Equal("1000", Get<TextMeshProUGUI>("BraraNexDemo/Score").text);
            // The log is cleared so the next assert sees only the ArrayAdd output.
            Player.log.Clear();
            Do("tap BraraNexDemo/ArrayAdd");
            // After the flat list come a 2 by 2 grid, the grid with each row reversed, and the
            // grid with rows and columns both reversed.
            Assert.Equal(new[] { "1, 2, 9, 3, ", "1,2\n3,4", "2,1\n4,3", "4,3\n2,1", "t1, t2, " }, Player.log);

            Do("tap BraraNexDemo/JumpScore");
            var popUp = UICanvas.Instance.uiLayer.GetComponentInChildren<UIJumpScorePrefab>();
            var text = popUp.GetComponent<TextMeshProUGUI>();
            // A tuple compares text, font size and colour in a single assert.
            Assert.Equal(("xahsjhdkajhsjkd", 50f, Color.red), (text.text, text.fontSize, text.color));
            float y = ((RectTransform)popUp.transform).anchoredPosition.y;
            Player.Run(0.5f);
            // In half a second the pop-up rises by more than 50 units from where it spawned.
            Assert.True(((RectTransform)popUp.transform).anchoredPosition.y > y + 50);
            Player.Run(1f);
            // By 1.5 s the pop-up is inactive and moved off uiLayer, as Pool.Remove does with a
            // pooled object.
            Assert.False(popUp.gameObject.activeInHierarchy);
            Assert.NotSame(UICanvas.Instance.uiLayer, popUp.transform.parent);
        }

        [Fact]
        public void Camera_Toggles_Answer_Their_Buttons()
        {
            LoadDemo();
            var cinematics = Get<ProCamera2DCinematics>("Main Camera");
            Do("gui Start Cinematics");
            Assert.True(cinematics.IsPlaying);
            // The ">" button is only offered while the cinematics play.
            Assert.Contains(">", Player.guiLabels);
            Assert.True(cinematics.transform.position.x > 9);
            Do("gui >");
            Assert.True(cinematics.transform.position.x > 19);
            Do("gui Stop Cinematics");
            Assert.False(cinematics.IsPlaying);
            // Stopping puts the camera back at the origin, and the ">" label is gone from the GUI.
            Assert.Equal(Vector3.zero, cinematics.transform.position);
            Assert.Equal(new[] { "Start Cinematics", "Transition Enter", "Transition Exit" }, Player.guiLabels);

            Do("gui Transition Exit");
            Assert.Equal("ProCamera2DTransitionsFX: TransitionExit", Player.log[^1]);
            // Exit leaves the transition step at 1, and entering takes it back to 0.
            Assert.Equal(1f, ProCamera2DTransitionsFX.Instance.Step);
            Do("gui Transition Enter");
            Assert.Equal("ProCamera2DTransitionsFX: TransitionEnter", Player.log[^1]);
            Assert.Equal(0f, ProCamera2DTransitionsFX.Instance.Step);
        }

        [Fact]
        public void MagicLightFade_Dims_Its_Light_And_Removes_The_Object()
        {
            LoadDemo();
            // Intensity 2 over a life of 2 seconds: half gone after the load's second.
            Assert.Equal(1f, Get<Light>("MagicLight").intensity, 1);
            // 1 s of load plus 1.1 s is 2.1 s, which is past the 2 s life.
            Player.Run(1.1f);
            Assert.False(Shown("MagicLight"));
        }

        [Fact]
        public void MagicRotation_Turns_In_Scaled_Time_And_RollingPart_In_Unscaled_Time()
        {
            LoadDemo();
            Transform orb = Find("MagicOrb").transform, part = Find("RollingWheel/Part").transform;
            // After one second of load, the orb has turned 90 degrees about y and the part −10
            // degrees about z, which reads as 350.
            Assert.Equal(90f, orb.eulerAngles.y, 0);
            Assert.Equal(350f, part.localEulerAngles.z, 0);
            Time.timeScale = 0;
            Player.Run(1f);
            Assert.Equal(90f, orb.eulerAngles.y, 0);
            // With the time scale at 0 the orb stops, while the part still loses 10 degrees a
            // second.
            Assert.Equal(340f, part.localEulerAngles.z, 0);
        }
    }
}
