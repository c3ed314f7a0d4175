using System.Collections.Generic;

/// <summary>
/// What a buyer still wants: one entry per product type with its count.
/// </summary>
[System.Serializable]
public class BuyList
{
    public List<NeededProduct> NeedProductList = new List<NeededProduct>();

    public void ClearList()
    {
        NeedProductList.Clear();
    }

    public void AddProductToList(ProductType type)
    {
        int id = GetNeededProductID(type);
        if (id == -1)
        {
            NeedProductList.Add(new NeededProduct(1, type));
        }
        else
        {
            NeedProductList[id].NeedCount++;
        }
    }

    public int GetNeededProductID(ProductType type)
    {
        for (int i = 0; i < NeedProductList.Count; i++)
        {
            if (NeedProductList[i].NeedProductType == type)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// An entry whose count reaches 0 is removed.
    /// </summary>
    public void DeleteProduct(int index, int count)
    {
        NeedProductList[index].NeedCount -= count;
        if (NeedProductList[index].NeedCount <= 0)
        {
            NeedProductList.RemoveAt(index);
        }
    }
}
