using System.Collections;
using System.Linq;
using UnityEngine;
using YG;

/// <summary>
/// Writes the whole game as JSON through the platform's save storage, on SaveGame and on quit.
/// One frame after the scene starts, a saved game is loaded: the IDataLoad parts in ascending
/// GetInitPlace(), then the saved object states.
/// </summary>
public class Save : Singleton<Save>
{
    [SerializeField] private GameObject[] statePrefabs;
    private GameData gameData;

    private void Awake()
    {
        string json = SaveStorage.Load();
        if (!string.IsNullOrEmpty(json))
        {
            gameData = JsonUtility.FromJson<GameData>(json);
        }
    }

    private void Start()
    {
        StartCoroutine(LoadGame());
    }

    /// <summary>
    /// Null when there is no saved game.
    /// </summary>
    public GameData GetGameData()
    {
        return gameData;
    }

    private IEnumerator LoadGame()
    {
        yield return null;
        if (gameData == null)
        {
            yield break;
        }
        foreach (IDataLoad dataLoad in FindObjectsOfType<MonoBehaviour>().OfType<IDataLoad>().OrderBy(d => d.GetInitPlace()))
        {
            dataLoad.Load(gameData);
        }
        ISaveStateObject[] sceneObjects = FindObjectsOfType<MonoBehaviour>(true).OfType<ISaveStateObject>().ToArray();
        foreach (ObjectState state in gameData.objectsData.states)
        {
            ISaveStateObject sceneObject = sceneObjects.FirstOrDefault(o => o.id == state.id && !o.InitializateOnPlay);
            if (sceneObject != null)
            {
                sceneObject.LoadState();
            }
            else
            {
                // LoadState looks the state up under the object's own id, so the copy takes the saved one.
                StateObject stateObject = Instantiate(statePrefabs.First(p => p.name == state.prefabName)).GetComponent<StateObject>();
                stateObject.ID = state.id;
                stateObject.LoadState(state.id);
            }
        }
    }

    public void SaveGame()
    {
        Vector3 playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
        Transform racks = FindObjectOfType<RackDataLoader>().transform;
        gameData = new GameData
        {
            playerData = new PlayerData { position = new[] { playerPosition.x, playerPosition.y } },
            marketData = new MarketData
            {
                timeData = FindObjectOfType<GameTime>().GetTimeData(),
                dirtData = new DirtData { isDirtSpawned = FindObjectOfType<DirtSpawner>().GetSpawns().Select(s => s.SpawnedDirt != null).ToArray() },
                buyersData = FindObjectOfType<BuyerSpawner>().Buyers.Select(GetBuyerData).ToArray(),
                taxesData = new TaxesData { taxes = TaxContainer.instance.GetTaxes(), taxDay = FindObjectOfType<TaxManager>().TaxDay },
                boxStorageData = new BoxStorageData { savedProducts = FindObjectOfType<BoxStorage>().GetProducts().ToArray() },
                racksData = Enumerable.Range(0, racks.childCount).Select(i => GetRackData(racks.GetChild(i).GetComponent<Rack>())).ToArray(),
                money = FindObjectOfType<MoneyManager>().Money
            },
            objectsData = new ObjectsData()
        };
        foreach (ISaveStateObject stateObject in FindObjectsOfType<MonoBehaviour>().OfType<ISaveStateObject>().Where(o => o.save))
        {
            gameData.objectsData.states.Add(new ObjectState { id = stateObject.id, prefabName = stateObject.GetPrefabName(), data = stateObject.GetState() });
        }
        SaveStorage.Write(JsonUtility.ToJson(gameData));
    }

    private BuyerData GetBuyerData(GameObject buyerObject)
    {
        buyer Buyer = buyerObject.GetComponent<buyer>();
        BuyerWalk walk = buyerObject.GetComponent<BuyerWalk>();
        return new BuyerData
        {
            position = new[] { buyerObject.transform.position.x, buyerObject.transform.position.y },
            prefabID = Buyer.BuyerPrefabID,
            isTutorial = walk.IsTutorial,
            selectedPath = walk.SelectedPath,
            goToCashbox = walk.GoToCashbox,
            goToExit = walk.GoToExit,
            queueInConveerID = Buyer.queueInConveerID,
            mentalLevel = Buyer.MentalLevel,
            savedBuyerCart = new SavedBuyerCart
            {
                productsInCart = Buyer.GetBuyerCart().Products.Select(p => new ProductData { productType = p.ProductType }).ToArray(),
                productsCostsInCart = Buyer.GetBuyerCart().ProductsCosts.Select(c => new SavedProductCost { RackLevel = c.RackLevel }).ToArray()
            },
            savedBuyerList = new SavedBuyerList
            {
                neededProductList = Buyer.GetBuyList().NeedProductList.Select(n => new SavedNeededProduct { needCount = n.NeedCount, needProductType = n.NeedProductType }).ToArray()
            }
        };
    }

    private RackData GetRackData(Rack rack)
    {
        return new RackData { isBuyed = rack.RackUpgradeing.RackBuyed, level = rack.RackUpgradeing.RackLevel, productsInRack = rack.RackProducts.ProductsInRack };
    }

    private void OnApplicationQuit()
    {
        SaveGame();
    }
}
