/// <summary>
/// デバッグ出力に関する処理を簡略化したクラス。
/// </summary>
public class Trace
{
	/// <summary>
	/// trueなら、デバッグ出力を行う。
	/// </summary>
	public static bool enable = true;

	/// <summary>
	/// enableの状態。
	/// </summary>
	private static bool isEnable
	{
		get
		{
			// The flag is read on every call, so setting enable at run time takes effect from the
			// next log call on.
			return enable;
		}
	}

	/// <summary>
	/// 複数のデバッグ文字列を繋げてコンソール出力の文字列を作る。
	/// enableがfalseならnullを返す。
	/// </summary>
	private static string GetMessage(params object[] messages)
	{
		// A null return is the signal that logging is off; the Log, LogWarning and LogError
		// methods test for null rather than reading enable themselves.
		if (!isEnable)
		{
			return null;
		}

		// An empty messages array skips the loop and returns "", which is not null, so an empty
		// line is still logged.
		string message = "";
		int messagesCount = messages.Length;
		for (int i = 0; i < messagesCount; i++)
		{
			// Items are joined with commas and none trails the last one: ("hp", 10, true) becomes
			// "hp,10,True". A null item has no ToString target and throws NullReferenceException
			// here.
			message += messages[i].ToString() + (i < messagesCount - 1 ? "," : "");
		}
		return message;
	}

	/// <summary>
	/// コンソールにデバッグ出力する。
	/// </summary>
	public static void Log(params object[] messages)
	{
		// The array is forwarded whole with a null context, so the two-argument overload receives
		// it as its params array instead of wrapping it again.
		Log(null, messages);
	}

	/// <summary>
	/// コンソールにデバッグ出力する。
	/// </summary>
	public static void Log(UnityEngine.Object context, params object[] messages)
	{
		string message = GetMessage(messages);

		// Only the disabled case stops here; message text is never filtered.
		if (message == null)
		{
			return;
		}

		// A non-null context lets the Unity console select that object when the entry is clicked.
		UnityEngine.Debug.Log(message, context);
	}

	/// <summary>
	/// 注意したいことをコンソールにデバッグ出力する。
	/// </summary>
	public static void LogWarning(params object[] messages)
	{
		LogWarning(null, messages);
	}

	/// <summary>
	/// 注意したいことをコンソールにデバッグ出力する。
	/// </summary>
	public static void LogWarning(UnityEngine.Object context, params object[] messages)
	{
		string message = GetMessage(messages);

		if (message == null)
		{
			return;
		}

		UnityEngine.Debug.LogWarning(message, context);
	}

	/// <summary>
	/// エラーが発生したことをコンソールにデバッグ出力する。
	/// </summary>
	public static void LogError(params object[] messages)
	{
		LogError(null, messages);
	}

	/// <summary>
	/// エラーが発生したことをコンソールにデバッグ出力する。
	/// </summary>
	public static void LogError(UnityEngine.Object context, params object[] messages)
	{
		string message = GetMessage(messages);

		if (message == null)
		{
			return;
		}

		UnityEngine.Debug.LogError(message, context);
	}

	/// <summary>
	/// 例外発生時のスタックトレースをコンソールにデバッグ出力する。
	/// </summary>
	public static void LogException(System.Exception exception)
	{
		LogException(exception, null);
	}

	/// <summary>
	/// 例外発生時のスタックトレースをコンソールにデバッグ出力する。
	/// </summary>
	public static void LogException(System.Exception exception, UnityEngine.Object context)
	{
		// No message is built for exceptions, so enable is checked directly before handing the
		// exception to Unity.
		if (!isEnable)
		{
			return;
		}
		UnityEngine.Debug.LogException(exception, context);
	}

	/// <summary>
	/// 線の描画（何もしない）。
	/// </summary>
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end)
	{
	}

	/// <summary>
	/// 線の描画（何もしない）。
	/// </summary>
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color)
	{
	}

	/// <summary>
	/// 線の描画（何もしない）。
	/// </summary>
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration)
	{
	}

	/// <summary>
	/// 線の描画（何もしない）。
	/// </summary>
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration, bool depthTest)
	{
	}

	/// <summary>
	/// レイの描画（何もしない）。
	/// </summary>
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir)
	{
	}

	/// <summary>
	/// レイの描画（何もしない）。
	/// </summary>
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color)
	{
	}

	/// <summary>
	/// レイの描画（何もしない）。
	/// </summary>
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration)
	{
	}

	/// <summary>
	/// レイの描画（何もしない）。
	/// </summary>
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration, bool depthTest)
	{
	}

	/// <summary>
	/// エディター実行時はポーズをかける。
	/// </summary>
	public static void Break()
	{
		if (!isEnable)
		{
			return;
		}
		// Like the log methods, the pause is skipped entirely while enable is false.
		UnityEngine.Debug.Break();
	}

}
