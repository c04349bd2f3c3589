/*
 * Drives the button that opens the turntable panel, plus its idle animation. The borders blink in
 * the level skin's color, the pointer swings, and both backgrounds spin on unscaled time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class UI_TurntableBtn : MonoBehaviour {
    public static UI_TurntableBtn Instance;

    public UIButton m_TurntableBtn;

    public ColorTurntable[] m_ColorTurntable;

    public Image[] borders;

    public RectTransform m_BelowBG;

    public RectTransform m_OnBG;

    public RectTransform m_Points;

    private Vector3 rotation;

    private Vector3 pointRotation;

    [HideInInspector]
    public ColorTurntable color;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        m_TurntableBtn.onClick.AddListener(OnClickTurntableBtn);

        // levelSkin indexes m_ColorTurntable, so it must be smaller than the array length.
        color = m_ColorTurntable[ValueManager.Instance.levelSkin];

        for (int i = borders.Length - 1; i >= 0; i--)
        {
            borders[i].color = color.border;
            // Loops endlessly back and forth between the border color's alpha and full opacity,
            // taking 0.15 s each way.
            borders[i].DOFade(1f, 0.15f).SetLoops(-1, LoopType.Yoyo);
        }

        m_Points.DORotate(new Vector3(0f, 0f, -20f), 0.25f).SetLoops(-1, LoopType.Yoyo);
    }

    private void OnClickTurntableBtn()
    {
        SoundManager.Click();
        UIPanelManager.Show<Panel_Turntable>("Panel_Turntable");
    }

    private void Update()
    {
        // Only z is used: the backgrounds turn 500 degrees per real second, so a 0.02 s frame adds
        // 10 degrees.
        rotation += Vector3.one * 500 * Time.unscaledDeltaTime;
        m_BelowBG.localEulerAngles = new Vector3(0, 0, rotation.z);
        m_OnBG.localEulerAngles = new Vector3(0, 0, rotation.z);
    }
}

[System.Serializable]
public class ColorTurntable {
    public Color border;
}
