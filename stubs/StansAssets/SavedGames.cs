// Stand-in for Stan's Assets Google Play saved games: snapshots kept as files in <persistentDataPath>/SavedGames, one callback per call.
using System;
using System.IO;
using UnityEngine;

public class GP_Snapshot
{
    public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_SpanshotLoadResult(bool success, string data) : base(success)
    {
        Snapshot = new GP_Snapshot();
        Snapshot.stringData = data;
    }

    public GP_Snapshot Snapshot { get; private set; }
}

public class GP_DeleteSnapshotResult : GooglePlayResult
{
    public GP_DeleteSnapshotResult(bool success) : base(success)
    {
    }
}

public class GooglePlaySavedGamesManager : SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>
{
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
    public static event Action<GP_DeleteSnapshotResult> ActionGameSaveRemoved;

    static string SnapshotPath(string name)
    {
        string dir = Path.Combine(Application.persistentDataPath, "SavedGames");
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, name + ".txt");
    }

    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData, long PlayedTime)
    {
        // The cover is read now: the caller destroys it right after this call.
        string cover = coverImage == null ? "none" : coverImage.width + "x" + coverImage.height;
        File.WriteAllText(SnapshotPath(name), spanshotData);
        Debug.Log("[GooglePlay] snapshot saved: " + name + " (" + description + ", cover " + cover + ", played " + PlayedTime + ")");
        // The event fires during this call in this stub; the plugin raises it when Google Play
        // answers.
        if (ActionGameSaveResult != null)
            ActionGameSaveResult(new GP_SpanshotLoadResult(true, spanshotData));
    }

    public void LoadSpanshotByName(string name)
    {
        string path = SnapshotPath(name);
        bool found = File.Exists(path);
        Debug.Log("[GooglePlay] snapshot load: " + name + (found ? "" : " (none)"));
        if (ActionGameSaveLoaded != null)
            ActionGameSaveLoaded(new GP_SpanshotLoadResult(found, found ? File.ReadAllText(path) : string.Empty));
    }

    public void DeleteSpanshotByName(string name)
    {
        string path = SnapshotPath(name);
        bool found = File.Exists(path);
        if (found)
            File.Delete(path);
        Debug.Log("[GooglePlay] snapshot delete: " + name + (found ? "" : " (none)"));
        if (ActionGameSaveRemoved != null)
            ActionGameSaveRemoved(new GP_DeleteSnapshotResult(found));
    }

    /// <summary>
    /// Shows nothing in this stub; the plugin opens Google Play's saved games screen.
    /// </summary>
    public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow, bool allowAddButton = true, bool allowDelete = true)
    {
        Debug.Log("[GooglePlay] saved games picker: " + title + " (max " + maxNumberOfSavedGamesToShow + ")");
    }
}
