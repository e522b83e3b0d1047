/*
 * Stores one PlayerData as JSON text in save.sv under Application.persistentDataPath and reads it
 * back. It returns null when the file is missing or its JSON cannot be parsed.
 */
using System;
using System.IO;
using UnityEngine;

public static class SaveSystem
{
    public static void SavePlayer(SaveStorage storage)
    {
        string path = Application.persistentDataPath + "/save.sv";

        // Overwrites any earlier save in full.
        File.WriteAllText(path, JsonUtility.ToJson(new PlayerData(storage)));
    }

    public static PlayerData LoadPlayer()
    {
        string path = Application.persistentDataPath + "/save.sv";
        if (File.Exists(path))
        {
            try
            {
                // Only ArgumentException, which JsonUtility throws for malformed JSON, is caught;
                // file read errors propagate.
                return JsonUtility.FromJson<PlayerData>(File.ReadAllText(path));
            }
            catch (ArgumentException)
            {
                Debug.LogError("Savefile could not be read in " + path);
                return null;
            }
        }
        else
        {
            Debug.LogError("No Savefile has been found in " + path);
            return null;
        }
    }
}
