using System;
using System.Collections.Generic;

/// <summary>
/// A whole saved game, written and read as JSON by Save.
/// </summary>
[Serializable]
public class GameData
{
    public PlayerData playerData;
    public MarketData marketData;
    public ObjectsData objectsData;
}

[Serializable]
public class PlayerData
{
    public float[] position;
}

[Serializable]
public class MarketData
{
    public TimeData timeData;
    public DirtData dirtData;
    public BuyerData[] buyersData;
    public TaxesData taxesData;
    public BoxStorageData boxStorageData;
    public RackData[] racksData;
    public float money;
}

[Serializable]
public class DirtData
{
    public bool[] isDirtSpawned;
}

[Serializable]
public class TaxesData
{
    public Tax[] taxes;
    public int taxDay;
}

[Serializable]
public class BoxStorageData
{
    public ProductAmount[] savedProducts;
}

[Serializable]
public class RackData
{
    public bool isBuyed;
    public int level;
    public int productsInRack;
}

/// <summary>
/// The saved states of objects, looked up by their id.
/// </summary>
[Serializable]
public class ObjectsData
{
    public List<ObjectState> states = new List<ObjectState>();

    public Dictionary<int, ObjectState> GetStateByID
    {
        get
        {
            Dictionary<int, ObjectState> statesByID = new Dictionary<int, ObjectState>();
            foreach (ObjectState state in states)
            {
                statesByID[state.id] = state;
            }
            return statesByID;
        }
    }
}

[Serializable]
public class ObjectState
{
    public int id;
    public string prefabName;
    public string data;
}
