/*
 * Demo behaviour that calls BraraNex helpers and logs the results. Start turns on Trace logging
 * and attaches an MNumberEffect to the text, and Update copies the effect's current value into the
 * text while it runs. The public methods exercise the score counter, the array and grid
 * extensions, flag listing and the jump score popup.
 */
using BraraNex;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace BraraNex.demo
{
    public class BraraNexDemo : MonoBehaviour
    {
        public TextMeshProUGUI text;

        private int currentScore;

        /// <summary>
        /// The members are 2, 4 and 8; no member has the value 0 or 1.
        /// </summary>
        [System.Flags]
        private enum Test
        {
            t1 = 1 << 1,
            t2 = 1 << 2,
            t3 = 1 << 3,
        }

        void Start()
        {
            Debug.Log("----------------");
            Trace.enable = true;

            Trace.Log("xxxxxx", true, new int[] { 1, 2, 3 });
            Trace.LogError("xxxxxx");
            Trace.LogWarning("xxxxxx");

            Trace.Log(NumberExtension.FormatToTime(123456789, true));
            Trace.Log(NumberExtension.FormatToTime(111, true));

            text.gameObject.AddComponent<MNumberEffect>();
        }

        private void Update()
        {
            // Relies on the MNumberEffect that Start adds to the text.
            MNumberEffect number = text.GetComponent<MNumberEffect>();
            if (number.isRun)
            {
                text.text = number.current;
            }
        }

        public void ChangeScoreValue()
        {
            MNumberEffect effect = text.GetComponent<MNumberEffect>();
            int add = 1000;
            // Animates from the old score by 1000. currentScore is raised at once, so a second
            // call made before the animation ends starts from the new total.
            effect.UpdateNum(currentScore, add, () =>
            {
                Trace.Log("done");
                text.text = effect.current;
            },10);
            currentScore += add;
        }

        public void ArrayAddElement()
        {
            int[] array = new int[3] { 1, 2, 3 };

            array = array.Insert(9, 2);
            string line = "";
            for (int i = 0; i < array.Length; ++i)
            {
                line += array[i] + ", ";
            }
            Trace.Log(line);

            int[,] grid = new int[2, 2] { { 1, 2 }, { 3, 4 } };
            line = grid[0, 0] + "," + grid[0, 1] + "\n";
            line += grid[1, 0] + "," + grid[1, 1];
            Trace.Log(line);
            grid = grid.FlipX();
            line = grid[0, 0] + "," + grid[0, 1] + "\n";
            line += grid[1, 0] + "," + grid[1, 1];
            Trace.Log(line);
            grid = grid.FlipY();
            line = grid[0, 0] + "," + grid[0, 1] + "\n";
            line += grid[1, 0] + "," + grid[1, 1];
            Trace.Log(line);

            // t1 | t2 is 6, the bits for 2 and 4.
            var test = Test.t1 | Test.t2;
            List<Test> list = test.GetActiveFlags<Test>();
            line = "";
            for (int i = 0; i < list.Count; ++i)
            {
                line += list[i] + ", ";
            }
            Trace.Log(line);
        }

        public void JumpScore()
        {
            // The calls run from the innermost outward. Show builds the popup, then color, drift,
            // path and size are applied in turn, each taking the result of the previous call.
            UIJumpScoreDelta.SetSize(UIJumpScoreDelta.SetPath(UIJumpScoreDelta.SetDrift(UIJumpScoreDelta.SetColor(UIJumpScore.Show("xahsjhdkajhsjkd", null), Color.red), true), true), 50);
        }
    }
}
