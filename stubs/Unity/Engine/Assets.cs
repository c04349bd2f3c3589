// Stand-in for Unity's assets and scene components: Material, Sprite, AudioClip, renderers, Camera, Light, AudioSource, GUI, RectTransformUtility.

namespace UnityEngine
{
    public sealed class Material : Object { }
    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object { }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        public Material material { get => m_Material; set => m_Material = value; }
    }
    public class MeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public enum CameraClearFlags { Skybox = 1, Depth = 3 }

    // Orthographic projection looking down +z from the camera's world position.
    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public bool orthographic;
        public float orthographicSize = 5, nearClipPlane = 0.3f, depth;
        public bool allowHDR = true, allowMSAA = true;

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(Screen.width / 2f + d.x / UnitsPerPixel, Screen.height / 2f + d.y / UnitsPerPixel, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            transform.position + new Vector3((s.x - Screen.width / 2f) * UnitsPerPixel, (s.y - Screen.height / 2f) * UnitsPerPixel, s.z);
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1;
    }

    // No sound comes out: the source keeps its volume and whether it plays.
    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public static class RectTransformUtility
    {
        // The screen point on the rect's plane, in the rect's local space (no camera: a screen-space overlay).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z))
                : new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }

    // Immediate-mode buttons answer the label that Player.ClickGUI named for this frame.
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            Player.guiLabels.Add(text);
            return text == Player.s_GuiClick;
        }
    }
}
