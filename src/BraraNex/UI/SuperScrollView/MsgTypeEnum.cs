/*
 * Lists the message kinds a scroll view item can hold.
 */
using UnityEngine;
namespace BraraNex.UI.SuperScrollView
{
    public enum MsgTypeEnum
    {
        Str,
        Picture,
        /// <summary>
        /// Count equals 2, the number of members above it.
        /// </summary>
        Count,
    }
}
