/*
 * Holds tab-separated text tables in a static dictionary keyed by file name, and asset bundles in
 * a static dictionary keyed by a normalized image name. LoadString turns text into rows of cells
 * and replaces any earlier table stored under the same name. GetList looks a table up by its key
 * plus the suffix from Global.GetLanguage. GetErrorData reads the "errorData" table, which the
 * constructor loads from Resources, so it has data only once an instance has been created.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Spine;

public class DataManager
{
    /// <summary>
    /// 数据池{文件名，数据集}
    /// </summary>
    public static Dictionary<string, List<List<string>>> all = new Dictionary<string, List<List<string>>>();

    private static DataManager instance = null;

    private static Dictionary<string, AssetBundle> imageAsset = new Dictionary<string, AssetBundle>();

    public string[] levelNameData;

    /// <summary>
    /// The instance is created on the first call, and creating it loads the errorData table.
    /// </summary>
    public static DataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new DataManager();
        }
        return instance;
    }

    /// <summary>
    /// After Clear, GetErrorData returns null until "errorData" is loaded again, because
    /// GetInstance keeps the existing instance and does not rerun the constructor.
    /// </summary>
    public static void Clear()
    {
        imageAsset.Clear();
        all.Clear();
        GC.Collect();
    }

    public DataManager()
    {
        LoadString(Resources.Load<TextAsset>("Data/errorData").text, "errorData");
    }

    public static void SetImageAsset(string name, AssetBundle ab)
    {
        // Keys are normalized by dropping "image/" and every '-', so "image/ui-main" and "ui-main"
        // both map to "uimain". Setting an existing key replaces its bundle.
        name = name.Replace("image/", "").Replace("-", "");
        if (!imageAsset.ContainsKey(name))
        {
            imageAsset.Add(name, ab);
        }
        else
        {
            imageAsset.Remove(name);
            imageAsset.Add(name, ab);
        }
    }

    public static bool GetImageAsset(string name, out AssetBundle ab)
    {
        name = name.Replace("image/", "").Replace("-", "");
        bool ret = imageAsset.TryGetValue(name, out ab);
        return ret;
    }

    public static void LoadString(string str, string fileName)
    {
        // Removing the old table first lets a file be reloaded without Add throwing on a duplicate
        // key.
        if (all.TryGetValue(fileName, out _))
            all.Remove(fileName);
        List<List<string>> output = new List<List<string>>();//读取表数据（输出）
        // Rows are split on '\n'; a trailing '\r' of CRLF line ends is dropped, and a final newline
        // adds no row.
        string[] rows = str.TrimEnd('\r', '\n').Split('\n');
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = rows[i].TrimEnd('\r');
            string[] cs = rows[i].Split('\t');
            List<string> list = new List<string>();
            for (int j = 0; j < cs.Length; j++)
            {
                list.Add(cs[j]);
            }
            output.Add(list);
        }
        all.Add(fileName, output);
    }

    public static bool GetList(string key, out List<List<string>> outlist)
    {
        // The key gets the language suffix, so a table must have been loaded under the suffixed
        // name to be found.
        bool ret = all.TryGetValue(key + Global.GetLanguage(), out outlist);
        return ret;
    }

    public static string GetErrorData(string code)
    {
        int row = 0;
        if (!all.TryGetValue("errorData", out var list))
            return null;
        // Row 0 is the header and is never matched; the code is read from column 0 and the text
        // from column 2.
        for (int k = 1; k < list.Count; k++)
        {
            // The scan stops at the first row whose cell count differs from the header's, and rows
            // after it are not checked.
            if (k > 0 && list[k].Count != list[0].Count)
                break;
            string rowCode = list[k][0];
            if (code == rowCode)
            {
                row = k;
                break;
            }
        }
        // When no row matches, row stays 0 and the header's third column is returned.
        return list[row][2];
    }
}
