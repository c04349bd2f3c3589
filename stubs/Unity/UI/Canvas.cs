// Stand-in for Unity's UnityEngine.Canvas and CanvasGroup: a root canvas covers the screen in canvas units.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public bool pixelPerfect;
        public Camera worldCamera;
        public float planeDistance = 100;
        public int sortingLayerID, sortingOrder;

        // An enabled CanvasScaler on the canvas decides the scale, as it does each frame in Unity.
        public float scaleFactor => GetComponent<UI.CanvasScaler>() is UI.CanvasScaler s && s.enabled ? s.ScaleFor(Screen.width, Screen.height) : 1;
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas => isRootCanvas ? this : transform.parent.GetComponentInParent<Canvas>().rootCanvas;

        // An overlay canvas at the top of the scene sits on the screen (pixels are world units); a camera canvas is
        // scaled so that one canvas unit covers scaleFactor pixels of its orthographic camera (it stays where it was put).
        bool Overlay => renderMode == RenderMode.ScreenSpaceOverlay || worldCamera == null;
        internal Vector3? DrivenPosition() => Overlay && transform.parent == null ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0) : (Vector3?)null;
        internal Vector3? DrivenScale() =>
            Overlay ? (transform.parent == null ? Vector3.one * scaleFactor : (Vector3?)null) : Vector3.one * (2 * worldCamera.orthographicSize / Screen.height * scaleFactor);
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool blocksRaycasts = true, interactable = true;
    }
}
