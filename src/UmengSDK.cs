using System.Collections.Generic;
using UnityEngine;
using Umeng;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
/// <summary>
/// 友盟SDK
/// </summary>
public class UmengSDK : MonoBehaviour
{

    [SerializeField]
    bool m_Debug;
    //continueSessionTime(S) s 允许应用后台暂停使用的最长时间,时间内回到应用,则仍为一次session
    [SerializeField]
    private int m_ContinueSessionTime = 60;

    [SerializeField]
    string m_AppKey = "YOUR_UMENG_APP_KEY";

    [SerializeField]
    string m_Channel = "baidu";

    public static UmengSDK Instance;

    void Awake()
    {
        Instance = this;
        // Kept across scene loads, so OnDestroy and its sign-off run only when this object is
        // destroyed, not on each scene change. Any instance that wakes later replaces Instance.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        //密钥
        //渠道
        if (m_AppKey == "" || m_AppKey == null)
        {
            // An empty or null key or channel falls back to the same defaults as the field
            // initializers.
            m_AppKey = "YOUR_UMENG_APP_KEY";
        }
        if (m_Channel == "" || m_Channel == null)
        {
            m_Channel = "baidu";
        }
        // The session is started here before GetDeviceInfo and UserLogin, since both of them
        // report to the service.
        Analytics.StartWithAppKeyAndChannelId(m_AppKey, m_Channel);
        GetDeviceInfo();
        UserLogin();
    }

    void OnDestroy()
    {
        // Pairs with the sign-in made in Start.
        UserLogout();
    }

    //关卡开始
    public void StartLevel(int level)
    {
        // Level names are "level" plus the number, so level 3 is reported as "level3". Start,
        // finish and fail must be given the same number for their reports to match.
        GA.StartLevel("level" + level);
    }

    //过关
    public void FinishLevel(int level)
    {
        GA.FinishLevel("level" + level);
    }

    //爆关
    public void FailLevel(int level)
    {
        GA.FailLevel("level" + level);
    }

    /// <summary>
    /// 计数事件
    /// </summary>
    /// <param name="EventId">事件ID</param>
    public void Event(string EventId)
    {
        Analytics.Event(EventId);
    }

    /// <summary>
    ///  通常用于标记按下事件，统计该按下动作的次数.
    /// </summary>
    /// <param name="EventId">事件ID</param>
    /// <param name="label">Label.</param>
    public void Event(string EventId, string label)
    {
        Analytics.Event(EventId, label);
    }

    /// <summary>
    /// 统计拥有参数的事件的触发次数
    /// </summary>
    /// <param name="EventId">事件ID</param>
    /// <param name="attributes">参数</param>
    public void Event(string EventId, Dictionary<string, string> attributes)
    {
        Analytics.Event(EventId, attributes);
    }

    public void CountEvent(string eventID, Dictionary<string, string> attributes, int value)
    {
        Analytics.Event(eventID, attributes, value);
    }

    public void CountEvent(string eventID, string attribute, int value)
    {
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        // The single attribute is always stored under the fixed key "state".
        attributes.Add("state", attribute);

        Analytics.Event(eventID, attributes, value);
    }

    public void CountEvent(string eventID, string key, string attribute, int value)
    {
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        attributes.Add(key, attribute);

        Analytics.Event(eventID, attributes, value);
    }

    /// <summary>
    /// 页面事件开始,用于正常的手机页面。页面开始
    /// </summary>
    /// <param name="pageName">页面名称</param>
    public void PageBegin(string pageName)
    {
        Analytics.PageBegin(pageName);
    }

    /// <summary>
    /// 页面事件结束。
    /// </summary>
    /// <param name="pageName">页面名称</param>
    public void PageEnd(string pageName)
    {
        Analytics.PageEnd(pageName);
    }

    /// <summary>
    /// 获取设备信息:显示log
    /// </summary>
    public void GetDeviceInfo()
    {
        Event("phone_type", SystemInfo.deviceModel);

        // Logging is switched only after the phone_type event above has been sent, so that event
        // is not covered by this setting.
        Analytics.SetLogEnabled(m_Debug);
        if (m_Debug == false)
            return;

        // Test device info is fetched and logged only in debug mode.
        Debug.Log("测试设备信息---->>>> " + Analytics.GetTestDeviceInfo());
    }

    /// <summary>
    /// 用真实货币兑换游戏币
    /// </summary>
    /// <param name="cash"></param>
    /// <param name="source"></param>
    /// <param name="coin"></param>
    public void Pay(double cash, GA.PaySource source, double coin)
    {
        GA.Pay(cash, source, coin);
    }
    /// <summary>
    ///  用真实货币兑换虚拟物品
    /// </summary>
    /// <param name="cash"></param>
    /// <param name="item"></param>
    /// <param name="amount"></param>
    /// <param name="source"></param>
    /// <param name="price"></param>
    public void Pay(double cash, string item, int amount, GA.PaySource source, double price)
    {
        GA.Pay(cash, source, item, amount, price);
    }

    /// <summary>
    /// 统计虚拟物品的消耗
    /// </summary>
    /// <param name="item"></param>
    /// <param name="amount"></param>
    /// <param name="price"></param>
    public void Buy(string item, int amount, double price)
    {
        GA.Buy(item, amount, price);
    }

    /// <summary>
    /// 统计虚拟物品的使用
    /// </summary>
    /// <param name="item"></param>
    /// <param name="amount"></param>
    /// <param name="price"></param>
    public void Use(string item, int amount, double price)
    {
        GA.Use(item, amount, price);
    }


    /// <summary>
    /// 登录  用户登录时使用的id 
    /// </summary>
    public void UserLogin()
    {
        // The device's unique identifier serves as the user id, and the device model is passed
        // alongside it.
        GA.ProfileSignIn(SystemInfo.deviceUniqueIdentifier, SystemInfo.deviceModel);
    }


    /// <summary>
    /// 退出登录
    /// </summary>
    public void UserLogout()
    {
        GA.ProfileSignOff();
    }


    /// <summary>
    /// 设置登录用户的游戏级别
    /// </summary>
    /// <param name="level"></param>
    public void SetUserLevel(int level)
    {
        GA.SetUserLevel(level);
    }
    /// <summary>
    ///  统计系统奖励游戏币，包括免费赠送，派发奖励等。
    /// </summary>
    /// <param name="coin"></param>
    /// <param name="source"></param>
    public void Bonus(double coin, GA.BonusSource source)
    {
        GA.Bonus(coin, source);
    }

    /// <summary>
    /// 统计系统赠送的虚拟物品 从友盟系统赠送玩家物品。
    /// </summary>
    /// <param name="item"></param>
    /// <param name="amount"></param>
    /// <param name="price"></param>
    /// <param name="source"></param>
    public void Bonus(string item, int amount, double price, GA.BonusSource source)
    {
        GA.Bonus(item, amount, price, source);
    }
}
