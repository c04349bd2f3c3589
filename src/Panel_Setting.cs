/*
 * Settings panel that asks each `UI_SettingPart` to refresh its display every time the panel
 * opens.
 */
using UnityEngine;
using UnityEngine.Events;

public class Panel_Setting : UIPanel
{
    public UI_SettingPart[] parts;

    protected override void Awake()
    {
        base.Awake();
        onOpenStart.AddListener(OnOpenStart);
    }

    private void OnOpenStart()
    {
        for (int i = parts.Length - 1; i >= 0; i--)
        {
            parts[i].UpdateShow();
        }
    }
}
