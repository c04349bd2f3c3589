/*
 * Internal bridge that shows a rating dialog and sets its first show time in hours.
 */
namespace Shell
{
    internal interface IAppRaterBridge
    {
        void ShowRatingDialog();
        void SetFirstShowTime(int hours);
    }
}
