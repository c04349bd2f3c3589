/*
 * Animates a pooled coin image that flips through sprite frames while flying along a curved path.
 * OnEnable resets the object on each reuse, hiding it and starting the frame loop. Show then
 * places it and calls FlyTo, which fades it in, tweens it along the path and returns it to the
 * pool when the path ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIJumpGold : MonoBehaviour {
    public Sprite[] sprites;
	private Image image;
	private int index;
	private RectTransform rectTransform;
    private CanvasGroup canvasGroup;

    private void OnEnable()
    {
		index = 0;
		if (image == null)
		{
			image = GetComponent<Image>();
		}
		image.sprite = sprites[index];

		// Stops a frame loop left from an earlier activation, so only one loop runs.
		StopAllCoroutines();

		if (rectTransform == null)
		{
			rectTransform = this.transform as RectTransform;
		}

		if (canvasGroup == null)
		{
			canvasGroup = GetComponent<CanvasGroup>();
		}
		if (canvasGroup == null)
		{
			canvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
		canvasGroup.alpha = 0;
		canvasGroup.DOKill();
		rectTransform.DOKill();

		// Advances one frame every 0.04 real seconds, about 25 frames per second, regardless of
		// time scale.
		StartCoroutine(RunSpriteAction());
	}

	private IEnumerator RunSpriteAction()
	{
		while (true)
		{
			yield return new WaitForSecondsRealtime(0.04f);
			index ++;
			if (index>=sprites.Length)
			{
				index = 0;
			}
			image.sprite = sprites[index];
		}
	}

	public void FlyTo(Vector2 from,Vector2 to,float delayTime, float time)
	{
		canvasGroup.DOFade(1, 0.2f).SetUpdate(true).SetDelay(delayTime);
		Vector3[] path = new Vector3[3];
		path[0] = from;
		float subX = (to.x - from.x) * 0.5f;
		float subY = (to.y - from.y) * 0.5f;
		// Example: from (0,0) to (200,-400) gives subX 100 and subY -200, so the middle point lies
		// between (-100,200) and (0,200) and the coin arcs upward first.
		path[1] = from - new Vector2(Random.Range(0,subX),subY);
		path[2] = to;
		rectTransform.DOLocalPath(path,time,PathType.CatmullRom,PathMode.TopDown2D).SetEase(Ease.Linear).SetUpdate(true).OnComplete(delegate
		{
			Pool.Remove(gameObject);
		}).SetDelay(delayTime);
	}

	public static void Show(Vector2 from, Vector2 to,float delayTime,float time = 1.5f)
	{
		var go = Pool.Spawn("UIJumpGold", UICanvas.Instance.uiLayer);
		var ui = go.GetComponent<UIJumpGold>();
		// Relies on rectTransform having been cached in OnEnable.
		ui.rectTransform.localPosition = Vector3.zero;
		ui.rectTransform.localEulerAngles = Vector3.zero;
		ui.rectTransform.localScale = Vector3.one;

		ui.FlyTo(from, to, delayTime, time);
	}

}
