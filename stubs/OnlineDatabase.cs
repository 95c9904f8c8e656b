// Stand-in for the online player database: one JSON record a player id, in the folder "online"
// under the data folder, so a reinstall can be restored from it.
using System.IO;
using UnityEngine;

public static class OnlineDatabase
{
    static string PathOf(string id) => Path.Combine(Application.persistentDataPath, "online", id + ".json");

    /// <summary>The record, or null where the player has none.</summary>
    public static string Read(string id) => File.Exists(PathOf(id)) ? File.ReadAllText(PathOf(id)) : null;

    public static void Write(string id, string json)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(PathOf(id)));
        File.WriteAllText(PathOf(id), json);
    }
}
