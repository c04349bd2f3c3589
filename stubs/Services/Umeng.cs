// Stand-in for the Umeng analytics SDK (Analytics, GA): each call is recorded in Shell.ServiceLog.
using System.Collections.Generic;
using Shell;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { ServiceLog.Add("Analytics.StartWithAppKeyAndChannelId", appKey, channelId); }
        public static void SetLogEnabled(bool value) { ServiceLog.Add("Analytics.SetLogEnabled", value); }
        public static string GetTestDeviceInfo() { return "{\"device_id\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}"; }
        public static void Event(string eventId) { ServiceLog.Add("Analytics.Event", eventId); }
        public static void Event(string eventId, string label) { ServiceLog.Add("Analytics.Event", eventId, label); }
        public static void Event(string eventId, Dictionary<string, string> attributes) { ServiceLog.Add("Analytics.Event", eventId, attributes); }
        public static void Event(string eventId, Dictionary<string, string> attributes, int value) { ServiceLog.Add("Analytics.Event", eventId, attributes, value); }
        public static void PageBegin(string pageName) { ServiceLog.Add("Analytics.PageBegin", pageName); }
        public static void PageEnd(string pageName) { ServiceLog.Add("Analytics.PageEnd", pageName); }
        public static void onPause() { ServiceLog.Add("Analytics.onPause"); }
        public static void onResume() { ServiceLog.Add("Analytics.onResume"); }
        public static void onKillProcess() { ServiceLog.Add("Analytics.onKillProcess"); }
    }

    public static class GA
    {
        // Where real money came from, and why the game gave something away.
        public enum PaySource { AppStore = 1, Alipay, Other }
        public enum BonusSource { PlayerGift = 1, Reward, Other }

        public static void StartLevel(string level) { ServiceLog.Add("GA.StartLevel", level); }
        public static void FinishLevel(string level) { ServiceLog.Add("GA.FinishLevel", level); }
        public static void FailLevel(string level) { ServiceLog.Add("GA.FailLevel", level); }
        public static void Pay(double cash, PaySource source, double coin) { ServiceLog.Add("GA.Pay", cash, source, coin); }
        public static void Pay(double cash, PaySource source, string item, int amount, double price) { ServiceLog.Add("GA.Pay", cash, source, item, amount, price); }
        public static void Buy(string item, int amount, double price) { ServiceLog.Add("GA.Buy", item, amount, price); }
        public static void Use(string item, int amount, double price) { ServiceLog.Add("GA.Use", item, amount, price); }
        public static void Bonus(double coin, BonusSource source) { ServiceLog.Add("GA.Bonus", coin, source); }
        public static void Bonus(string item, int amount, double price, BonusSource source) { ServiceLog.Add("GA.Bonus", item, amount, price, source); }
        public static void ProfileSignIn(string userId, string provider) { ServiceLog.Add("GA.ProfileSignIn", userId, provider); }
        public static void ProfileSignOff() { ServiceLog.Add("GA.ProfileSignOff"); }
        public static void SetUserLevel(int level) { ServiceLog.Add("GA.SetUserLevel", level); }
    }
}
