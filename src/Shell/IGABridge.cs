/*
 * Internal analytics bridge with one init call plus level start, fail and complete reports and
 * highest level or score reports.
 */
namespace Shell
{
    internal interface IGABridge
    {
        void HighestLevel(int level);
        void LevelStart(int level);
        void Init();
        void HighestScore(float score);
        void LevelFail(int level, float score);
        void LevelComplete(int level, float score);
    }
}
