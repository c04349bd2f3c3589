/*
 * Serializable plain data recording which category, item, subitem, playlist and playlist entry are
 * selected.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

[Serializable]
public class AudioController_CurrentInspectorSelection {
    public int currentCategoryIndex, currentItemIndex, currentSubitemIndex,currentPlaylistEntryIndex,currentPlaylistIndex;
}
