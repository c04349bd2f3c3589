using GameAnalyticsSDK;
using Shell;
using System;

#if UNITY_STANDALONE_WIN
using UnityEngine;
#endif

namespace Shell
{
    public sealed class UnityGameAnalytics : IDisposable
    {
        public static void Init()
        {
            GABridge.Instance.Init();
        }
        
        public static void HighestLevel(int level)
        {
            GABridge.Instance.HighestLevel(level);
        }
        
        public static void LevelStart(int level)
        {
            GABridge.Instance.LevelStart(level);
        }
        
        public static void HighestScore(int score)
        {
            GABridge.Instance.HighestScore(score);
        }
        
        public static void LevelFail(int level, int score)
        {
            GABridge.Instance.LevelFail(level, score);
        }
        
        public static void LevelComplete(int level, int score)
        {
            GABridge.Instance.LevelComplete(level, score);
        }
        
        #region IDispose
        ~UnityGameAnalytics()
        {
            Dispose(false);
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
         
        private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
        {
        }
        #endregion
    }
}
