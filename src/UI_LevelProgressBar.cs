/*
 * Draws a level progress bar between two set points: OnInitData sets the step count and level
 * labels and empties the bar, then each Tick widens the bar and moves the marker to match
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelProgressBar : MonoBehaviour 
{
    public Text currentLevel;
    public Text nextLevel;
    public RectTransform bar;
    public RectTransform point;
    public Vector2 startPoint;
    public Vector2 endPoint;

    public static UI_LevelProgressBar Instance;

    void Awake()
    {
        Instance = this;
    }

    private int total;
    private float percent;
    private float distance;
    public void OnInitData(int total, int level)
    {
        this.total = total;
        percent = 1.0f / total;
        currentLevel.text = "Lv" + (level + 1);
        nextLevel.text = "Lv" + (level + 2);

        distance = endPoint.x - startPoint.x;
        bar.sizeDelta = new Vector2(0, 17);
        point.anchoredPosition = startPoint + Vector2.zero;
    }

    public void Tick(int index, float rate)
    {
        // Example: total 4, index 1, rate 0.5 and distance 400 give 1.5 / 4 * 400 = 150.
        float nextW = (index + rate) * percent * distance;
        nextW = Mathf.Clamp(nextW, 0, distance);
        bar.sizeDelta = new Vector2(nextW, 17);
     
        float nextX = startPoint.x + nextW;
        nextX = Mathf.Clamp(nextX, startPoint.x, endPoint.x);
        point.anchoredPosition = new Vector2(nextX, endPoint.y);
    }

}
