/*
 * Lazily created singleton accessor, plus static language and logging helpers.
 */
using UnityEngine;

public class Global
{
    private static Global instance = null;
    public static Global GetInstance()
    {
        // The first call creates the instance and later calls return that same object.
        if(instance == null)
        {
            instance = new Global();
        }
        return instance;
    }
    /// <summary>
    /// Fixed to Constant.CN; nothing here changes it.
    /// </summary>
    private static string language = Constant.CN;
    public static string GetLanguage()
    {
        return language;
    }

    public static void Log(string s)
    {
        Debug.Log(s);
    }
}
