/*
 * Holds the game's inspector-tuned settings as a singleton reached through Instance: gravity, shop
 * and sign-in lists, path groups and level lengths. Awake publishes Instance, applies gravity to
 * physics and turns m_PathActiveList into the pathActiveList lookup. Start shows or hides the
 * watch-ad object. When GlobalValue.CheckIsFirst() is true, Start also schedules OpenSignin half a
 * second later unless debug is set.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Sirenix.OdinInspector;


public class ValueManager : MonoBehaviour {

	#region Debug 属性
	[TitleGroup("属性")]
	[LabelText("测试")]
	public bool debug;

    [TitleGroup("属性")]
    [InfoBox("更改重力的大小，会影响到球的飞行轨迹，更改之后必须调整关卡，可能够不着平台",InfoMessageType.Warning,"m_ShowGravityWarning")]
    [LabelText("重力大小")]
	[PropertyRange(0, 500)]
	[OnValueChanged("OnChangeGravity")]
	public float gravity;

	/// <summary>
	/// Set by OnChangeGravity and read by the inspector warning box, so the warning shows whenever
	/// gravity is not zero.
	/// </summary>
	private bool m_ShowGravityWarning;

	
	#endregion

	#region Store 配置商店

	[TitleGroup("商店")]
	[SerializeField]
	[LabelText("皮肤")]
	[ListDrawerSettings(ListElementLabelName = "id")]
	public ShopItemDetail[] shopSkinDetail;

	[SerializeField]
	[LabelText("皮肤-视频")]
	[ListDrawerSettings(ListElementLabelName = "id")]
	public ShopItemDetail[] shopADSkinDetail;

	[SerializeField]
	[LabelText("皮肤-免费")]
	[ListDrawerSettings(ListElementLabelName = "id")]
	public ShopItemDetail[] freeSkinDetail;

	[SerializeField]
	[LabelText("皮肤-签到")]
	[ListDrawerSettings(ListElementLabelName = "id")]
	public ShopItemDetail[] sighinSkinDetail;


	#endregion

	#region Sign 配置签到
	[TitleGroup("商店")]
    [SerializeField]
    [LabelText("奖励")]
    [ListDrawerSettings(ShowIndexLabels = true)]
    public SigninDetail[] signinRewardList;
	#endregion

	#region Path 配置路径
	[TitleGroup("测试")]
    [SerializeField]
    [LabelText("测试路径")]
    public bool useTestPath;

    [TitleGroup("测试")]
    [ShowIf("useTestPath")]
    [SerializeField]
    [LabelText("路径列表")]
    string[] m_TestPathPoolName;

	[TitleGroup("路径")]
	[LabelText("路径组lv.1")]
	public WeightedPath[] pathGroup1;
	[TitleGroup("路径")]
	[LabelText("路径组lv.2")]
	public WeightedPath[] pathGroup2;
	[TitleGroup("路径")]
	[LabelText("路径组lv.3")]
	public WeightedPath[] pathGroup3;
    #endregion

    #region Level 配置关卡
    [TitleGroup("关卡")]
	[SerializeField]
	[LabelText("关卡长度")]
	[ListDrawerSettings(ShowIndexLabels = true)]
	LevelDetail[] m_LevelDetails;

    [TitleGroup("关卡")]
    [SerializeField]
    [LabelText("关卡激活列表")]
    [ListDrawerSettings(ShowIndexLabels = true)]
    PathShowLevel[] m_PathActiveList;
    #endregion

    /// <summary>
    /// Filled in Awake and maps each path ID to its level; a repeated pathID in m_PathActiveList
    /// makes Dictionary.Add throw.
    /// </summary>
    public Dictionary<string, int> pathActiveList = new Dictionary<string, int>();

    [HideInEditorMode]
    public static bool firstOpen = true; //是否第一是打开游戏

    public static ValueManager Instance;

    void OnChangeGravity()
    {
	    m_ShowGravityWarning = gravity != 0;
    }

    private void Awake()
	{
		Instance = this;
		Physics.gravity = new Vector3(0,-(9.81f + gravity),0);
        if (useTestPath && m_TestPathPoolName != null && m_TestPathPoolName.Length>0)
        {
            Debug.LogWarning("测试路径!!!!");
        }

		for (int i = m_PathActiveList.Length - 1; i >= 0; i--)
		{
			pathActiveList.Add(m_PathActiveList[i].pathID, m_PathActiveList[i].level);
		}
	}

	

	void Start()
	{
		// When CheckIsFirst returns false, the watch-ad object is hidden and no sign-in popup is
		// scheduled.
		if (!GlobalValue.CheckIsFirst()) {
			UI_WatchADGetGold.Instance.gameObject.SetActive (false);
			return;
		}
		UI_WatchADGetGold.Instance.gameObject.SetActive (true);
		if (!debug) {
			Invoke ("OpenSignin", 0.5f);
		}
	}

    /// <summary>
    /// Static, so the sign-in popup opens at most once per run of the app, even if OpenSignin is
    /// called again.
    /// </summary>
    static bool m_OpenedSignin = false;
    //根据日期弹出签到UI
    public void OpenSignin()
    {
		// Counts as signed only when the stored "Signin Date" is less than a day old and strictly
		// in the past. A missing key falls back to a fixed old date, so the popup opens.
		bool hadSign = (DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("Signin Date", new DateTime(2000,1,1).ToString()))).TotalDays < 1 && (DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("Signin Date", new DateTime(2000,1,1).ToString()))).TotalDays > 0;
		if (!m_OpenedSignin && !hadSign)
        {
            m_OpenedSignin = true;
            UIPanelManager.Show<Panel_Signin>("Panel_SignIn");
        }
    }

    public GameObject SpawnTestPath(Vector3 position,Transform parent)
    {
        if (!useTestPath)
        {
            return null;
        }
        if (m_TestPathPoolName == null || m_TestPathPoolName.Length == 0)
        {
            return null;
        }
        // Random.Range with int bounds excludes the upper bound, so any listed name can be picked.
        string name = m_TestPathPoolName[UnityEngine.Random.Range(0, m_TestPathPoolName.Length)];
        var go = Pool.Spawn(name, parent);
        go.transform.position = position + Vector3.zero;
        // Places the test path at the given world position and tilts it -45 degrees about X.
        go.transform.localEulerAngles = new Vector3(-45f, 0f, 0f);
        go.name = name;
        return go;
    }

	

	/// <summary>
	/// Walks m_LevelDetails in order, keeping the largest deep seen so far (at least 1). It returns
	/// that value at the first range containing level, or after all entries if none does. Example:
	/// entries (1-5, deep 3) then (6-10, deep 2) give 3 for level 7, not 2.
	/// </summary>
	public int GetLevelLength(int level)
	{
		int len = m_LevelDetails.Length;
		int deep = 1;
		for (int i = 0; i < len; i++)
		{
			if (deep < m_LevelDetails[i].deep)
			{
				deep = m_LevelDetails[i].deep;
			}
			if (m_LevelDetails[i].IsInLevel(level))
			{
				return deep;
			}
		}
		return deep;
	}

	#region 关卡设置

	[TitleGroup("属性")]
	[LabelText("加速的力")]
	[HideInInspector]
	public float boostForce = 100;

	

	[TitleGroup("属性")]
	[LabelText("翘起加速平台的力")]
	public Vector3 boostForceII = new Vector3(0,-6.1f,12.2f);

	[TitleGroup("属性")]
	[LabelText("跳跃平台的力")]
	public Vector3 jumpForce = new Vector3(0,300,12.2f);

	[TitleGroup("属性")]
	[SerializeField]
	[LabelText("失重判定失败时长")]
	public float checkFallTooLong = 6;

	[TitleGroup("属性")]
	[SerializeField]
	[LabelText("关卡皮肤")]
	public int levelSkin = 2;

	[TitleGroup("属性")]
	[SerializeField]
	[LabelText("减速块减到速度值")]
	public Vector3 slowDownSpeed = new Vector3(0f, -20f, 3f);

	[TitleGroup("奖励")]
	[SerializeField]
	[LabelText("看视频给钻石数目")]
	public int watchAdAddGoldNum = 50;
    #endregion
    }

[Serializable]
public class LevelDetail
{
	/// <summary>
	/// Both bounds are inclusive and truncated to int, so levels (1,5) covers levels 1 through 5.
	/// </summary>
	public bool IsInLevel(int level)
	{
		return level >= (int)levels.x && level <= (int)levels.y;
	}

	[LabelText("范围")]
	public Vector2 levels = Vector2.zero;
	[LabelText("长度")]
	public int deep = 1;
}

[Serializable]
public class WeightedPath
{
	[LabelText("路径缓冲池ID")]
	public string pathPoolName;
	[LabelText("生成权值")]
	[Range(0, 1)]
	public float weight = 0.5f;
}

[Serializable]
public class ShopItemDetail
{
	public int id;
	[LabelText("需要看广告次数")]
	public int needAdNums;
	[LabelText("金币")]
	public int cost = 200;
}

[Serializable]
public class SigninDetail
{
    [LabelText("金币")]
    public int num;
    [LabelText("皮肤")]
    public int skin = -1;
}

[Serializable]
public class PathShowLevel
{
	public string pathID;
	public int level;
}
