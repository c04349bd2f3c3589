/*
 * Runs a daily reward track in which the rewards in shopList are claimed in order, one per 24
 * hours. PlayerPrefs stores the next index under "getReward" and the last claim time under "date".
 * CountTime runs every second once the panel opens; it unlocks the claim and shows the countdown.
 * OnGetRewardBtn pays the reward, saves both keys and redraws every item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class UIPanelSign : UIPanel {
	[Serializable]
	public class ShopDetail
	{
		public enum ShopDetailType
		{
			gold,
			skin
		}

		public enum GetState
		{
			get,
			got,
			unget
		}

		public ShopDetailType type;

		public int num;

		public Image img;

		public Image icon;

		public Text tip;

		public int unlockDay;

		public GetState getState = GetState.unget;
	}

	public Sprite[] icons;
	public Sprite[] images;
	public ShopDetail[] shopList;

	public UIButton getRewardBtn;
	public Text countTimeText;

    private int getIndex;

	private bool unlockGet;

	private DateTime m_SavedTimeDate;

    

    protected override void Awake()
    {
		base.Awake();
		getRewardBtn.onClick.AddListener(OnGetRewardBtn);
		onOpenStart.AddListener(OnOpenStart);
	}

	private void OnOpenStart()
	{
		getIndex = PlayerPrefs.GetInt("getReward", 0);
		unlockGet = false;
		string savedDate = PlayerPrefs.GetString("date", "");
		// With no saved date, MinValue makes the elapsed time far longer than a day, so the first
		// reward can be claimed at once.
		m_SavedTimeDate = string.IsNullOrEmpty(savedDate) ? DateTime.MinValue : Convert.ToDateTime(savedDate);
		InvokeRepeating("CountTime",0,1);
		for (int i = 0; i < shopList.Length; i++)
		{
			UpdateShopItem(i);
		}
	}

	private void UpdateShopItem(int index)
	{
		var shop = shopList[index];
		// images[0] marks the next reward, images[1] marks rewards already taken and images[2]
		// marks later ones.
		if (index == getIndex)
		{
			shop.img.sprite = images[0];
        }
		else if (index < getIndex)
		{
			shop.img.sprite = images[1];
        }
		else
		{
			shop.img.sprite = images[2];
        }
        // The icon array is ordered like ShopDetailType: gold first, then skin.
        shop.icon.sprite = icons[(int)shop.type];
		shop.tip.text = shop.num + "";
	}

	private void OnGetRewardBtn()
	{
		// Pays once a day, and nothing once every reward is taken.
		if (!unlockGet || getIndex >= shopList.Length) {
			return;
		}
		// Saving the claim time restarts the 24-hour countdown on the next CountTime tick.
		PlayerPrefs.SetString("date", DateTime.Now.ToString());
		m_SavedTimeDate = System.DateTime.Now;
		unlockGet = false;
		var shop = shopList[getIndex];
		// Coins come through the reward panel, as the sign-in calendar grants them; a skin
		// reward's num is the ball id.
		if (shop.type == ShopDetail.ShopDetailType.gold)
		{
			ValueManager.Instance.watchAdAddGoldNum = shop.num;
			GlobalValue.m_IsClickCompeteCircle = 1;
			UIPanelManager.Show<Panel_DiamondReward>("Panel_DiamondReward");
		}
		else
		{
			GlobalValue.UnlockBall(shop.num);
		}
		// Stores the advanced index, so reopening the panel resumes at the next reward.
		PlayerPrefs.SetInt("getReward", ++getIndex);
		for (int i = 0; i < shopList.Length; i++)
		{
			UpdateShopItem(i);
		}
	}

	private void CountTime()
	{
		// Once the claim is unlocked, the countdown stops until a claim clears the flag.
		if (unlockGet) {
			return;
		}

		var time = System.DateTime.Now - m_SavedTimeDate;
		double sec = time.TotalSeconds;
		
		unlockGet = sec >= 86400;
		// Toggles the countdown text only when its state disagrees with the lock: the text is
		// shown while locked and hidden when unlocked.
		if (unlockGet == countTimeText.gameObject.activeSelf) {
			countTimeText.gameObject.SetActive(!unlockGet);
		}
		if (!unlockGet)
		{
			// The time left of the day. Example: 3725 seconds gives 1 hour, 2 minutes, 5 seconds,
			// shown as 01:02:05.
			sec = 86400 - sec;
			int hour = Mathf.FloorToInt((float)(sec / 3600f));
			sec -= hour * 3600;
			int min = Mathf.FloorToInt((float)(sec / 60f));
			int s = (int)(sec - min * 60);
			countTimeText.text = (hour<10?"0"+hour:hour+"")+":"+ (min < 10 ? "0"+min : min+"") +":"+ (s < 10 ? "0"+s : s+"");
		}
	}


}
