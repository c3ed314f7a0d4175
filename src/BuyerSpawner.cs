/*
 * Spawns buyers from random presets on an endless coroutine loop, keeps them in buyers, counts
 * them in buyerCount, and rebuilds saved buyers when game data loads. Spawned buyers get this
 * spawner as their parent so they can report back through DeleteBuyer. The spawn delay depends on
 * both the score bonus set by AddBonus and the current buyer count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuyerSpawner : MonoBehaviour, IDataLoad
{
    [SerializeField] private Transform buyerSpawnPoint;
    [SerializeField] private int timeToSpawn;
    [SerializeField] private float timeMultiplyer;
    [SerializeField] private int minTimeToSpawn;
    [SerializeField] private int maxBuyersCount = 8;

    [SerializeField] private List<GameObject> buyers;
    [SerializeField] private GameObject[] BuyerPresets;
    [SerializeField] private GameObject TutorialBuyer;
    public List<GameObject> Buyers { get => buyers; }
    public int buyerCount { get; private set; } 
    private const float BASEBONUSMULTIPLYER = 0.08f; 


    private void Start()
    {
        StartSpawning();
    }
    public void StartSpawning()
    {
        StartCoroutine(BuyerSpawning());
    }

    public void StopSpawning()
    {
        // Stops every coroutine on this component, not just the spawning loop.
        StopAllCoroutines();
    }

    private IEnumerator BuyerSpawning()
    {
        int timer = 0;
        while (true)
        {
            // More buyers make the divisor smaller and the delay longer; e.g. timeToSpawn 10 and
            // timeMultiplyer 1.16 give 10/1.16 = 8 seconds with no buyers and 10/1.0 = 10 with
            // two.
            timer = (int)(timeToSpawn / (timeMultiplyer - buyerCount * BASEBONUSMULTIPLYER));
            if(timer < minTimeToSpawn)
            {
                timer = minTimeToSpawn;
            }
            yield return new WaitForSeconds(timer);
            // At maxBuyersCount the loop keeps waiting but spawns nothing.
            if (buyerCount < maxBuyersCount)
            {
                SpawnBuyer();
            }

        }
    }
    public void SpawnBuyer()
    {
        var prefabID = GetRandomBuyer(BuyerPresets);
        GameObject buyer = Instantiate(BuyerPresets[prefabID]);
        buyer.transform.position = buyerSpawnPoint.position;
        buyer.GetComponent<BuyerWalk>().SetParentSpawn(GetComponent<BuyerSpawner>());
        buyer.GetComponent<buyer>().SetPrefabID(prefabID);
        buyerCount++;
        buyers.Add(buyer);
    }
    public void SpawnTutorialBuyer()
    {
        GameObject buyer = Instantiate(TutorialBuyer);
        buyer.transform.position = buyerSpawnPoint.position;
        buyer.GetComponent<BuyerWalk>().SetParentSpawn(GetComponent<BuyerSpawner>());
        buyerCount++;
        buyers.Add(buyer);
    }

    public void AddBonus(int score)
    {
        // score / 50 is integer division, so the bonus rises in steps: score 120 gives 2 steps and
        // a multiplier of 1.16, while any score under 50 gives 1.
        timeMultiplyer = 1 + score / 50 * BASEBONUSMULTIPLYER;
    }

    public void DeleteBuyer(GameObject buyer)
    {
        for(int i =0; i < buyers.Count; i++)
        {
            if (buyers[i] == buyer)
            {
                buyers.RemoveAt(i);
            }
        }
        // The count drops by one per call, independent of how many list entries matched.
        buyerCount--;
    }


    public void SpawnSavedBuyer(BuyerData data)
    {
        GameObject buyer;
        // Tutorial buyers are built from TutorialBuyer whatever the saved prefabID is.
        if (data.isTutorial == true)
        {
            buyer = Instantiate(TutorialBuyer);
        }
        else
        {
            buyer = Instantiate(BuyerPresets[data.prefabID]);
        }

        buyer.transform.position = new Vector2(data.position[0], data.position[1]);
        buyer.GetComponent<BuyerWalk>().SetPaths();
        buyer.GetComponent<BuyerWalk>().SetParentSpawn(GetComponent<BuyerSpawner>());
        buyerCount++;
        buyers.Add(buyer);
        buyer.GetComponent<buyer>().IsSavedBuyer = true;
        buyer.GetComponent<BuyerWalk>().SetSavedSettings(data.selectedPath);
        buyer.GetComponent<buyer>().SetSavedSettings(data);
        buyer.GetComponent<buyer>().SetPrefabID(data.prefabID);
        if(data.queueInConveerID != 999)
        {
            buyer.GetComponent<BuyerWalk>().GetConveer().ChangeBuyersPosition();
        }
    }
    
    private int GetRandomBuyer(GameObject[] buyerList)
    {
        // The int overload excludes the upper bound, giving an index from 0 to Length - 1.
        return UnityEngine.Random.Range(0, buyerList.Length);
    }

    public bool IsBuyersInMarket()
    {
        if(buyerCount == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void Load(GameData gameData)
    {
        // Buyers[i] is matched to buyersData[i], which assumes the list held no buyers before
        // loading, because SpawnSavedBuyer appends to it.
        for(int i =0; i < gameData.marketData.buyersData.Length;i++)
        {
            BuyerData data = gameData.marketData.buyersData[i];
            SpawnSavedBuyer(data);
            if (Buyers[i].GetComponent<buyer>().queueInConveerID != 999)
            {
                Buyers[i].GetComponent<BuyerWalk>().ChangePositionOnCashBox();
            }

            // goToExit takes precedence when both flags are set.
            if (data.goToExit == true)
            {
                Buyers[i].GetComponent<BuyerWalk>().GoingToExit();
            }
            else if (data.goToCashbox == true)
            {
                Buyers[i].GetComponent<BuyerWalk>().GoingToCashbox();
            }
        }
        // Saved products are restored once, through the GetConveer result of the first buyer, and
        // only when at least one buyer was loaded.
        if(gameData.marketData.buyersData.Length != 0)
        {
            Buyers[0].GetComponent<BuyerWalk>().GetConveer().AddSavedProducts();
        }
        
    }

    public int GetInitPlace()
    {
        return 250;
    }
}
