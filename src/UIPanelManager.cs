using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the scene's panels by GameObject name. Panels hide themselves in Awake, so they register
/// here instead of being looked up with GameObject.Find.
/// </summary>
public static class UIPanelManager
{
    private static readonly List<UIPanel> s_Panels = new List<UIPanel>();

    internal static void Register(UIPanel panel)
    {
        // Destroyed panels compare equal to null and are dropped.
        s_Panels.RemoveAll(p => p == null);
        s_Panels.Add(panel);
    }

    public static T Show<T>(string name) where T : UIPanel
    {
        s_Panels.RemoveAll(p => p == null);
        T panel = s_Panels.FindLast(p => p.name == name) as T;
        if (panel == null)
        {
            Debug.LogError("UIPanelManager: no panel " + name);
            return null;
        }
        panel.OpenPanel();
        return panel;
    }
}
