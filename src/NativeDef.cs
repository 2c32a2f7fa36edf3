/// <summary>
/// Android bridge class name and the static method that receives serialized action messages.
/// </summary>
public class NativeDef
{
    public const string ANDROID_CLASS = "com.evvotro.brigde.UnityBridge";
    public const string ANDROID_EXEC_ACTION = "postMessage";
}
