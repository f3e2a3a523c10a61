/*
 * Copies the player's name and position from a PlayerController into serializable fields.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public string PlayerName;
    public float[] Position;

    public PlayerData (PlayerController controller)
    {
        PlayerName = controller.playerName;
        Position = controller.GetPositionVector();
        
    }
}
