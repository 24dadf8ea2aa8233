/// <summary>
/// デバック系関数クラス
/// </summary>
public static class Debug 
{
	#region Functions
    /// <summary>
	/// 実行一時停止機能
	/// </summary>
	public static void Break()
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.Break();
            }
        }
	}

    /// <summary>
    /// ログ出力
    /// </summary>
    /// <param name="message"></param>
    public static void Log(object message)
    {
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.Log(message);
            }
        }
    }

    /// <summary>
	///  ログ出力
	/// </summary>
	public static void Log(object message, UnityEngine.Object context)
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.Log(message, context);
            }
        }
	}

    /// <summary>
    /// エラーログ出力
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.LogError(message);
            }
        }
    }

    /// <summary>
	///  エラーログ出力
	/// </summary>
	public static void LogError(object message, UnityEngine.Object context)
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.LogError(message, context);
            }
        }
	}

    /// <summary>
    /// 警告ログ出力
    /// </summary>
    /// <param name="message"></param>
    public static void LogWarning(object message)
    {
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.LogWarning(message);
            }
        }
    }

    /// <summary>
	///  警告ログ出力
	/// </summary>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.LogWarning(message, context);
            }
        }
    }

	/// <summary>
	/// 指定したStart,Endを線を引く
	/// </summary>
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir)
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.DrawRay(start, dir);
            }
        }
	}

	/// <summary>
	/// 指定したStart,Endを線を引く
	/// </summary>
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color)
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.DrawRay(start, dir, color);
            }
        }
	}

	/// <summary>
	/// 指定したStart,Endを線を引く
	/// </summary>
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end)
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.DrawLine(start, end);
            }
        }
	}

	/// <summary>
	/// 指定したStart,Endを線を引く
	/// </summary>
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color)
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.DrawLine(start, end, color);
            }
        }
	}

	/// <summary>
	/// 指定したStart,Endを線を引く
	/// </summary>
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration, bool depthTest)
	{
        if (IsEnable() == true)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
            }
        }
	}
	#endregion
    /// <summary>
    /// Logging passes only in a debug build that is also not a release build; either check alone
    /// turns it off.
    /// </summary>
    private static bool IsEnable()
    {
        return UnityEngine.Debug.isDebugBuild;
    }
}
