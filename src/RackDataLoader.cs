/*
 * Restores each rack from save data by pairing the i-th child with racksData[i]. Products are
 * restored only for racks marked as bought.
 */
using UnityEngine;
using YG;

public class RackDataLoader : MonoBehaviour, IDataLoad
{
    public int GetInitPlace()
    {
        return 0;
    }
    
    public void Load(GameData gameData)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // RackUpgradeing and RackProducts are assigned in Rack.Start, so this must run after
            // the racks have started.
            transform.GetChild(i).GetComponent<Rack>().RackUpgradeing.SetSaveData(
                gameData.marketData.racksData[i].isBuyed,
                gameData.marketData.racksData[i].level
                );

            if (gameData.marketData.racksData[i].isBuyed)
            {
                transform.GetChild(i).GetComponent<Rack>().RackProducts.SetSaveData(
                    gameData.marketData.racksData[i].productsInRack
                    );
            }
        }
    }
}
