// Stand-in for the Google Play OBB downloader plug-in (a device service): the expansion files live in the "obb" folder
// of the data folder; FetchOBB only says it would start the store's download, since no store is reachable here.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Headless;

public static class GooglePlayDownloader
{
    /// <summary>The app's versionCode that names the expansion files (main.&lt;versionCode&gt;.&lt;package&gt;.obb).</summary>
    internal const int VersionCode = 1;
    static string s_MainFolder, s_MainPath;

    internal static string MainFileName { get { return "main." + VersionCode + "." + Application.bundleIdentifier + ".obb"; } }
    internal static string PatchFileName { get { return "patch." + VersionCode + "." + Application.bundleIdentifier + ".obb"; } }

    public static string GetExpansionFilePath() { return Path.Combine(Engine.DataPath, "obb"); }

    /// <summary>The main expansion file if it is there, else null; a found path is kept until resetPath.</summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null) return null;
        if (s_MainPath != null && s_MainFolder == expansionFilePath) return s_MainPath;
        string p = Path.Combine(expansionFilePath, MainFileName);
        if (!File.Exists(p)) return null;
        s_MainFolder = expansionFilePath;
        return s_MainPath = p;
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null) return null;
        string p = Path.Combine(expansionFilePath, PatchFileName);
        return File.Exists(p) ? p : null;
    }

    /// <summary>Where the main expansion file goes, whether or not it exists yet.</summary>
    public static string GetMainOBBPath_ifNoExist(string expansionFilePath)
    {
        return expansionFilePath == null ? null : Path.Combine(expansionFilePath, MainFileName);
    }

    public static void FetchOBB()
    {
        Console.WriteLine("[GooglePlayDownloader] FetchOBB: would start the Play Store's download of " + MainFileName + " (no store here: nothing is downloaded)");
    }

    public static void resetPath() { s_MainFolder = s_MainPath = null; }
}
