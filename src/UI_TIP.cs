/*
 * Shows a pooled tip text that pops in from zero scale at y 400, then fades out while rising to y
 * 550 and returns itself to the pool. InitData must run before ShowTip on each reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_TIP : MonoBehaviour {
	private CanvasGroup canvasGroup;
	private RectTransform rectTransform;
	private Text text;

	public static void Show(string tip)
	{
		var go = Pool.Spawn("UI_TIP", UICanvas.Instance.uiLayer);
		var ui = go.GetComponent<UI_TIP>();
		ui.InitData();
		ui.ShowTip(tip);
	}

	private void InitData()
	{
		if (text == null) {
			text = GetComponentInChildren<Text>();
			rectTransform = GetComponent<RectTransform>();
			canvasGroup = GetComponent<CanvasGroup>();
		}
		rectTransform.localPosition = Vector3.zero;
		rectTransform.localScale = Vector3.zero;
		rectTransform.localEulerAngles = Vector3.zero;
		rectTransform.anchoredPosition = new Vector2(0, 400);
		canvasGroup.alpha = 0;
	}

	private void ShowTip(string tip)
	{
		text.text = tip;
		rectTransform.DOKill();
		canvasGroup.DOKill();

		canvasGroup.DOFade(1, 0.3f).SetUpdate(true);
		rectTransform.DOScale(1, 0.5f).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(delegate {
			// Timing: the pop takes 0.5 s. The fade then ends at 0.5+0.8+0.3 s and the rise at
			// 0.5+0.6+0.5 s, so both finish 1.6 s after showing, when the object is removed.
			canvasGroup.DOFade(0, 0.3f).SetUpdate(true).SetDelay(0.8f);
			rectTransform.DOAnchorPosY(550, 0.5f).SetUpdate(true).SetDelay(0.6f).OnComplete(delegate {
				Pool.Remove(gameObject);
			});
		});
	}


}
