/*
 * Tracks which of a fixed set of dirt spots hold dirt. It adds dirt on a timed loop that speeds up
 * as more buyers arrive, and restores spots from saved flags on load. Both spawn paths raise
 * dirtCount and recompute DirtPercent, while DeleteDirt lowers them. Random spawns also raise
 * notifications at half, three-quarter and full contamination.
 */
using UnityEngine;

public class DirtSpawner : MonoBehaviour, IDataLoad
{
    [SerializeField] private DirtSpawn[] dirtSpawns;
    [SerializeField] private int timeToSpawnDirt = 60;
    [SerializeField] private float timeToSpawnBuyersMultiply = 0.95f;
    [SerializeField] private int dirtCount;
    [SerializeField] private BuyerSpawner buyerSpawner;
    public float DirtPercent { get; private set; }

    [Header("Natification")]
    [SerializeField] private Natification marketDirtContamination50;
    [SerializeField] private Natification marketDirtContamination75;
    [SerializeField] private Natification marketDirtContamination100;

    private void Start()
    {
        StartSpawning();
    }
    public void StartSpawning()
    {
        StartCoroutine(Spawn());
    }
    public void StopSpawning()
    {
        StopAllCoroutines();
    }

    private System.Collections.IEnumerator Spawn()
    {
        while (true)
        {
            // The delay is T plus (T*m - T) times the buyer count plus one, truncated to whole
            // seconds. With T 60 and m 0.95, each step subtracts 3, giving 57 with no buyers and
            // 45 with four.
            yield return new WaitForSeconds((int)(timeToSpawnDirt + (timeToSpawnDirt * timeToSpawnBuyersMultiply - timeToSpawnDirt) 
                * (buyerSpawner.buyerCount+1)));
            // The random search in SpawnDirt needs at least one free spot, so nothing spawns once
            // every spot is full.
            if (dirtCount != dirtSpawns.Length)
            {
                SpawnDirt();
            }
        }
    }

    public void SpawnDirt()
    {
        bool isSpawned = false;
        while (!isSpawned)
        {
            int randomIndex = Random.Range(0, dirtSpawns.Length);
            if (dirtSpawns[randomIndex].SpawnedDirt == null)
            {
                dirtCount++;
                // These thresholds use integer division and exact equality, so each fires only
                // when the count lands on it. With 10 spots they fire at 5, 7 and 10.
                if (dirtCount == dirtSpawns.Length / 2)
                {
                    NatificationSystem.instance.CreateNatification(marketDirtContamination50);
                }
                else if (dirtCount == dirtSpawns.Length * 3 / 4)
                {
                    NatificationSystem.instance.CreateNatification(marketDirtContamination75);
                }
                else if (dirtCount == dirtSpawns.Length)
                {
                    NatificationSystem.instance.CreateNatification(marketDirtContamination100);
                }
                CalculateDirtProcent();
                dirtSpawns[randomIndex].SpawnDirt();
                isSpawned = true;
            }
        }

    }
    public void SpawnDirt(int positionID)
    {
        dirtCount++;
        CalculateDirtProcent();
        dirtSpawns[positionID].SpawnDirt();
    }
    private void CalculateDirtProcent()
    {
        // This is a fraction from 0 to 1, not a percentage: 3 of 12 spots gives 0.25.
        DirtPercent = (float)dirtCount / dirtSpawns.Length;
    }
    public void DeleteDirt()
    {
        dirtCount--;
        CalculateDirtProcent();
    }
    public DirtSpawn[] GetSpawns()
    {
        return dirtSpawns;
    }

    public void Load(GameData gameData)
    {
        if (gameData.marketData.dirtData != null)
        {
            for (int i = 0; i < gameData.marketData.dirtData.isDirtSpawned.Length; i++)
            {
                if (gameData.marketData.dirtData.isDirtSpawned[i])
                    SpawnDirt(i);
            }
        }
    }

    public int GetInitPlace()
    {
        return 0;
    }
}
