// Stand-in for Unity's UnityEngine.UI graphics and canvas helpers: Graphic, Image, Text, CanvasScaler, GraphicRaycaster.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        /// <summary>
        /// With no material set this gives null, unlike Unity, which falls back to the default UI
        /// material.
        /// </summary>
        public virtual Material material { get => m_Material; set => m_Material = value; }
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize = 14;
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// There is no ConstantPhysicalSize mode here, unlike Unity's CanvasScaler, which has it as
        /// a third scale mode.
        /// </summary>
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode;
        [Range(0, 1)] public float matchWidthOrHeight;
        public float referencePixelsPerUnit = 100, scaleFactor = 1;

        // Screen pixels per canvas unit.
        internal float ScaleFor(float width, float height)
        {
            if (uiScaleMode != ScaleMode.ScaleWithScreenSize) return scaleFactor;
            float w = width / referenceResolution.x, h = height / referenceResolution.y;
            switch (screenMatchMode)
            {
                case ScreenMatchMode.Expand: return Math.Min(w, h);
                case ScreenMatchMode.Shrink: return Math.Max(w, h);
                default: return (float)Math.Pow(2, Math.Log(w, 2) * (1 - matchWidthOrHeight) + Math.Log(h, 2) * matchWidthOrHeight);
            }
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour { }
}
