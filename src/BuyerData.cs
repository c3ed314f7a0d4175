using System;

/// <summary>
/// A saved buyer: where he is, where he goes, his queue place and mood, his cart and his list.
/// </summary>
[Serializable]
public class BuyerData
{
    public float[] position;
    public int prefabID;
    public bool isTutorial;
    public int selectedPath;
    public bool goToCashbox;
    public bool goToExit;
    public int queueInConveerID;
    public int mentalLevel;
    public SavedBuyerCart savedBuyerCart;
    public SavedBuyerList savedBuyerList;
}

[Serializable]
public class SavedBuyerCart
{
    public ProductData[] productsInCart;
    public SavedProductCost[] productsCostsInCart;
}

/// <summary>
/// The rack level a product was taken at, so a loaded buyer pays the same price.
/// </summary>
[Serializable]
public class SavedProductCost
{
    public int RackLevel;
}

[Serializable]
public class SavedBuyerList
{
    public SavedNeededProduct[] neededProductList;
}

[Serializable]
public class SavedNeededProduct
{
    public int needCount;
    public ProductType needProductType;
}
