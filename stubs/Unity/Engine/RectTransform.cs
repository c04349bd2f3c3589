// Stand-in for Unity's UnityEngine.RectTransform: anchors, pivot, size; localPosition follows anchoredPosition.

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchoredPosition, m_SizeDelta = new Vector2(100, 100), m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

        // A root screen-space canvas covers the screen, and its canvas decides where it sits and its scale.
        Canvas ScreenCanvas() => m_GameObject?.GetComponent<Canvas>() is Canvas c && c.renderMode != RenderMode.WorldSpace && c.isRootCanvas ? c : null;

        public Rect rect
        {
            get
            {
                Vector2 size = ScreenCanvas() is Canvas c ? new Vector2(Screen.width, Screen.height) / c.scaleFactor
                    : Vector2.Scale(ParentRect().size, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-Vector2.Scale(m_Pivot, size), size);
            }
        }
        Rect ParentRect() => m_Parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        // The point of the parent's rect that anchoredPosition is measured from.
        Vector2 AnchorReference()
        {
            Rect pr = ParentRect();
            return pr.min + Vector2.Scale(pr.size, m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot));
        }

        public override Vector3 localPosition
        {
            get
            {
                if (ScreenCanvas()?.DrivenPosition() is Vector3 driven) return driven;
                Vector2 p = AnchorReference() + m_AnchoredPosition;
                return new Vector3(p.x, p.y, m_LocalPosition.z);
            }
            set
            {
                m_AnchoredPosition = new Vector2(value.x, value.y) - AnchorReference();
                m_LocalPosition = value;
            }
        }
        public override Vector3 localScale
        {
            get => ScreenCanvas()?.DrivenScale() ?? m_LocalScale;
            set => m_LocalScale = value;
        }

        public Vector2 offsetMin
        {
            get => m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            set
            {
                Vector2 d = value - offsetMin;
                m_SizeDelta -= d;
                m_AnchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            set
            {
                Vector2 d = value - offsetMax;
                m_SizeDelta += d;
                m_AnchoredPosition += Vector2.Scale(d, m_Pivot);
            }
        }
    }
}
