// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJavaRunnable) and the Java side it reaches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // What the device did: every Java call as "class.method(args)", and the switches for the video ad.
    public static class AndroidDevice
    {
        public static List<string> calls = new List<string>();
        public static int videoErrorCode;
        public static bool videoUnfinished;
        internal static void Reset() { calls.Clear(); videoErrorCode = 0; videoUnfinished = false; }
    }

    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly string m_Class;
        AndroidJavaProxy m_Listener;

        /// <summary>
        /// The constructor arguments are ignored in this stub, while Unity passes them to the Java
        /// class's constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { m_Class = className; }

        public void Call(string methodName, params object[] args) => Answer(methodName, args);
        /// <summary>
        /// A member this stub does not model gives default here; in Unity, calling a Java method
        /// that does not exist throws an AndroidJavaException.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) => Answer(methodName, args) is T t ? t : default;
        public void CallStatic(string methodName, params object[] args) => Answer(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Answer(methodName, args) is T t ? t : default;
        public T GetStatic<T>(string fieldName) => Answer(fieldName, null) is T t ? t : default;

        static string Show(object a) => a switch
        {
            AndroidJavaObject o => o.m_Class,
            AndroidJavaProxy p => p.javaInterface.m_Class,
            AndroidJavaRunnable _ => "Runnable",
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => a?.ToString() ?? "null",
        };

        // Records the call (a field read has no argument list) and plays the Java side's part.
        object Answer(string member, object[] args)
        {
            AndroidDevice.calls.Add($"{m_Class}.{member}" + (args == null ? "" : $"({string.Join(", ", args.Select(Show))})"));
            switch ($"{m_Class}.{member}")
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
                // The runnable runs at once on the calling thread here, not later on the Android
                // UI thread.
                case "com.unity3d.player.UnityPlayerActivity.runOnUiThread": ((AndroidJavaRunnable)args[0])(); break;
                case "com.unity3d.player.UnityPlayerActivity.getApplicationContext": return new AndroidJavaObject("android.content.Context");
                case "com.fisf.video.FiVideoManager.getVideo": return new AndroidJavaObject("com.fisf.video.FiVideo");
                case "com.fisf.video.FiVideo.setListener": m_Listener = (AndroidJavaProxy)args[0]; break;
                case "com.fisf.video.FiVideo.load":
                    if (AndroidDevice.videoErrorCode != 0) m_Listener?.Invoke("onAdError", new object[] { AndroidDevice.videoErrorCode });
                    else m_Listener?.Invoke("onAdPlayable", new object[0]);
                    break;
                case "com.fisf.video.FiVideo.play":
                    m_Listener?.Invoke("onAdStart", new object[0]);
                    if (!AndroidDevice.videoUnfinished) m_Listener?.Invoke("onVideoCompleted", new object[0]);
                    m_Listener?.Invoke("onAdClose", new object[0]);
                    break;
            }
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // Java calls on the interface arrive as calls of the C# method with the same name.
    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, args.Length)
                ?? throw new MissingMethodException(GetType().Name, methodName);
            try { return m.Invoke(this, args) as AndroidJavaObject; }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
