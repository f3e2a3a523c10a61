/*
 * Saves the player as JSON in a fixed file under the persistent data path and reads it back.
 * LoadData logs and returns null when the file is missing or when JsonUtility throws an
 * ArgumentException on its text.
 */
using System.IO;
using UnityEngine;


public class SaveLoad : MonoBehaviour
{
    public static void SaveData(PlayerController character)
    {
        var filePath = Application.persistentDataPath + "/Player.tears";
        var data = new PlayerData(character);
        File.WriteAllText(filePath, JsonUtility.ToJson(data));
    }

    public static PlayerData LoadData()
    {
        var filePath = Application.persistentDataPath + "/Player.tears";

        if(File.Exists(filePath))
        {
            try
            {
                return JsonUtility.FromJson<PlayerData>(File.ReadAllText(filePath));
            }
            catch(System.ArgumentException)
            {
                Debug.LogError("Error: Save file could not be read in " + filePath);
                return null;
            }
        }
        else
        {
            Debug.LogError("Error: Save file not found in " + filePath);
            return null;
        }
    }
}
