/*
 * Builds and sizes a camera-rendered UI canvas. CreateUI assembles a root, a canvas object with
 * its own orthographic UI camera, a scaler, a stretched uiLayer and a raycaster. It then adds this
 * component while the object is inactive. Awake records the static instance, fills in a missing
 * Canvas or CanvasScaler from the same object, and derives uiSize from the screen and the
 * reference resolution, minus the uiLayer's right inset. A later canvas copies pixels-per-unit
 * from the previous instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// UI画布
/// </summary>
[AddComponentMenu("插件/UI/Canvas", 1)]
public class UICanvas : UIComponent
{
    /// <summary>
    /// Holds whichever canvas last ran Awake or was last built by CreateUI.
    /// </summary>
    public static UICanvas Instance;

    /// <summary>
    /// 页面窗口大小
    /// </summary>
    public Vector2 uiSize { get; private set; }

    /// <summary>
    /// Canvas
    /// </summary>
    [HideInInspector]
    public Canvas canvas;
    /// <summary>
    /// CanvasScaler
    /// </summary>
    [HideInInspector]
    public CanvasScaler canvasScaler;
    /// <summary>
    /// UI摄像机
    /// </summary>
    [BoxGroup("属性")][LabelText("UI摄像机")]
    [HideInPlayMode]
    public Camera uiCamera;
    /// <summary>
    /// UI层
    /// </summary>
    [BoxGroup("属性")][LabelText("UI层")]
    [HideInPlayMode]
    public RectTransform uiLayer;
    /// <summary>
    /// 像素每单位
    /// </summary>
    public float pixPerUnit { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Instance = this;

        if (this.canvas == null)
        {
            this.canvas = this.gameObject.GetComponent<Canvas>();
        }
        if (this.canvasScaler == null)
        {
            this.canvasScaler = this.gameObject.GetComponent<CanvasScaler>();
        }

        var referenceResolution = this.canvasScaler.referenceResolution;
        // uiSize is computed only for exactly 0 (match width) or 1 (match height); any blend in
        // between leaves its prior value before the inset is subtracted.
        if (this.canvasScaler.matchWidthOrHeight == 0)
        {
            this.uiSize = MatchScreen(true, referenceResolution);
        }
        else if (this.canvasScaler.matchWidthOrHeight == 1f)
        {
            this.uiSize = MatchScreen(false, referenceResolution);
        }

        // The same inset comes off both axes: with offsetMax.x of -20 and a 720 x 1560 size,
        // uiSize becomes 700 x 1540. A uiLayer from InitUILayer has zero offset.
        float rightInset = Mathf.Abs(this.uiLayer.offsetMax.x);
        this.uiSize -= Vector2.one * rightInset;
        this.pixPerUnit = this.canvasScaler.referencePixelsPerUnit;
    }

    /// <summary>
    /// Keeps the matched axis at the design size and scales the other axis. For a 720 x 1280 design
    /// on a 1080 x 2340 screen matched by width, the scale is 1.5 and the result is 720 x 1560.
    /// </summary>
    private Vector2 MatchScreen(bool matchWidth, Vector2 designSize)
    {
        Vector2 retSize = Vector2.zero;
        if (matchWidth)
        {
            var matchScale = Screen.width / designSize.x;
            retSize.x = designSize.x;
            retSize.y = Screen.height / matchScale;
        }
        else
        {
            var matchScale = Screen.height / designSize.y;
            retSize.y = designSize.y;
            retSize.x = Screen.width / matchScale;
        }
        return retSize;
    }

    public static void CreateUI()
    {
        GameObject uiRootGO = new GameObject("UI");
        uiRootGO.transform.position = new Vector3(1000f, 1000f, -1000);
        uiRootGO.layer = LayerMask.NameToLayer("UI");

        GameObject canvasGO = new GameObject("UICanvas") { layer = LayerMask.NameToLayer("UI") };
        canvasGO.transform.SetParent(uiRootGO.transform);
        Camera camera = InitCamera(canvasGO);
        Canvas canvas = InitCanvas(canvasGO, camera);
        CanvasScaler canvasScaler = InitCanvasScaler(canvasGO);
        RectTransform uiLayer = InitUILayer(canvasGO);
        canvasGO.AddComponent<UnityEngine.UI.GraphicRaycaster>();

        // The canvas is inactive while this component is added, so its Awake runs on SetActive,
        // after every field below is set.
        canvasGO.SetActive(false);
        var uiCanvas = canvasGO.AddComponent<UICanvas>();
        uiCanvas.uiCamera = camera;
        uiCanvas.canvas = canvas;
        uiCanvas.canvasScaler = canvasScaler;
        uiCanvas.uiLayer = uiLayer;
        canvasGO.SetActive(true);

        // GameObject.Find returns only active objects, so an inactive EventSystem is not found and
        // a second one is created.
        GameObject eventGO = GameObject.Find("EventSystem");
        if (eventGO == null)
        {
            eventGO = new GameObject("EventSystem");
            eventGO.AddComponent<UnityEngine.EventSystems.EventSystem>();
            eventGO.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
        }
        eventGO.SetActive(true);
        Instance = uiCanvas;
    }

    private static CanvasScaler InitCanvasScaler(GameObject canvasGO)
    {
        var canvasScaler = canvasGO.AddComponent<CanvasScaler>();
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(720, 1280);
        canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        // Zero means match width, which sends Awake into the width branch of MatchScreen.
        canvasScaler.matchWidthOrHeight = 0f;
        // Keeps an earlier canvas's value; the first canvas keeps the scaler's default.
        canvasScaler.referencePixelsPerUnit = UICanvas.Instance != null ? UICanvas.Instance.pixPerUnit : canvasScaler.referencePixelsPerUnit;
        return canvasScaler;
    }

    private static Camera InitCamera(GameObject canvasGO)
    {
        GameObject cameraGo = new GameObject("uiCamera") { layer = LayerMask.NameToLayer("UI") };
        cameraGo.transform.SetParent(canvasGO.transform);
        cameraGo.transform.localPosition = new Vector3(0, 0, -100);
        cameraGo.transform.localRotation = Quaternion.Euler(0, 0, 0);
        cameraGo.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        Camera camera = cameraGo.AddComponent<Camera>();
        // Clearing only depth, culling to the UI layer and a depth of 10 let this camera draw the
        // UI over cameras of lower depth.
        camera.clearFlags = CameraClearFlags.Depth;
        camera.cullingMask = LayerMask.GetMask("UI");
        camera.orthographic = true;
        camera.orthographicSize = 1f;
        camera.nearClipPlane = 0.01f;
        camera.depth = 10;
        camera.allowHDR = false;
        camera.allowMSAA = false;
        return camera;
    }

    private static Canvas InitCanvas(GameObject gameObject, Camera camera)
    {
        Canvas canvas = gameObject.AddComponent<Canvas>();
        // The canvas is placed 100 units in front of the UI camera and rendered by it.
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.pixelPerfect = true;
        canvas.worldCamera = camera;
        canvas.planeDistance = 100;
        // 0 is the Default sorting layer's ID.
        canvas.sortingLayerID = 0;
        canvas.sortingOrder = 0;
        return canvas;
    }

    private static RectTransform InitUILayer(GameObject gameObject)
    {
        GameObject uiLayerGO = new GameObject("uiLayer") { layer = LayerMask.NameToLayer("UI") };
        uiLayerGO.transform.SetParent(gameObject.transform);
        RectTransform uiLayerRT = uiLayerGO.AddComponent<RectTransform>();
        uiLayerRT.localPosition = Vector3.zero;
        uiLayerRT.localScale = Vector3.one;
        // Full-stretch anchors with zero offsets make the layer fill the canvas, so Awake's inset
        // is zero.
        uiLayerRT.anchorMax = new Vector2(1, 1);
        uiLayerRT.anchorMin = new Vector2(0, 0);
        uiLayerRT.offsetMax = Vector2.zero;
        uiLayerRT.offsetMin = Vector2.zero;
        return uiLayerRT;
    }
}
