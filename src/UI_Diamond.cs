using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin counter; Instance points at the most recently awoken copy.
/// </summary>
public class UI_Diamond : MonoBehaviour 
{
    public Text diamond;
    public static UI_Diamond Instance;
    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        diamond.text = "" + GlobalValue.StoreDiamond;
	}

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateDiamond()
    {
        diamond.text = "" + GlobalValue.StoreDiamond;
    }

    public void ShowCoin(int coinValue, int changeCount = 10, float spaceTime = 0.1f, float delayTime = 0.8f)
    {
        // The coins are saved at once; a new count cancels any running one, so two animations never
        // write the text at the same time.
        StopAllCoroutines();
        GlobalValue.StoreDiamond += coinValue;
        StartCoroutine(ShowCoinAni(coinValue, changeCount, spaceTime, delayTime));
    }


    IEnumerator ShowCoinAni(int coinValue, int changeCount, float spaceTime, float delayTime)
    {
        float lastGoldCount = 0;
        if (!string.IsNullOrEmpty(diamond.text))
        {
            // The count starts from the number on screen, so the text must hold a plain integer.
            lastGoldCount = System.Convert.ToInt32(diamond.text);
        }
        // Even step per tick, e.g. 100 coins over 10 changes adds 10 each time.
        float onceAddCount = 1.0f / changeCount * coinValue;
        int i = 0;
        yield return new WaitForSeconds(delayTime);
        while (i < changeCount)
        {
            i++;
            lastGoldCount += onceAddCount;
            diamond.text = "" + (int)lastGoldCount;
            yield return new WaitForSeconds(spaceTime);
        }
        // The last tick shows the saved total, so float steps and a cancelled count leave no gap.
        diamond.text = "" + GlobalValue.StoreDiamond;
    }
}
