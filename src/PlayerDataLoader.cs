/*
 * Restores the saved player position on load by moving the player and its camera to the x and y in
 * gameData.playerData.position.
 */
using UnityEngine;
using YG;

public class PlayerDataLoader : MonoBehaviour, IDataLoad
{
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject playerCamera;

    public int GetInitPlace()
    {
        return 0;
    }
    
    public void Load(GameData gameData)
    {
        player.transform.position = new Vector2(gameData.playerData.position[0], gameData.playerData.position[1]);
        // The camera keeps its own z, so its depth from the 2D scene does not change.
        playerCamera.transform.position = new Vector3(gameData.playerData.position[0], gameData.playerData.position[1], playerCamera.transform.position.z);
    }
}
