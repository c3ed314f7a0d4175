/*
 * Keeps a stock of product counts, one entry per product type, and trades it with the player's
 * inventory as boxes. Interacting while holding a box puts the box's contents back into the stock.
 * Interacting empty-handed opens the storage UI, where a product is picked by list index and
 * GiveBoxToPlayer turns the slider amount into a carried box. Every deposit path, loading
 * included, goes through GetProductIndex, so repeated types merge into one entry and new types are
 * appended with zero first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxStorage : EventInterractObject,IDataLoad
{
    [SerializeField] private List<ProductAmount> products;
    /// <summary>
    /// Index into products, not a ProductType value.
    /// </summary>
    [SerializeField] private int selectedProductID;
    [SerializeField] private BoxStorageUI UI;
    [SerializeField] private BoxPlayerController boxPlayer;
    [SerializeField] private PlayerJobStates playerJob;
    [SerializeField] private PlayerState CarryState;
    [SerializeField] private ItemBoxSO boxInfo;

    public void changeSelectedProductID(int id)
    {
        selectedProductID = id;
    }
    public int getSelectedProductId() 
    {
        return selectedProductID;
    }

    public ProductAmount GetProductInfo(int index)
    {
        return products[index];
    }

    public void GiveBoxToPlayer()
    {
        // A box is handed out only when the selected inventory slot holds nothing.
        if (Inventory.instance.SelectedItem.itemData == null)
        {
            
            
            // The item asset is looked up in ProductsInformation by the enum's integer value; the
            // box gets the slider amount and the player's maximum box capacity.
            ItemBox box = new ItemBox(Singleton<ProductsInformation>.Instance.Products[(int)products[selectedProductID].productType].itemSO, UI.GetSliderValue(),
           PlayerCharacteristics.instance.MaxBoxPortability,products[selectedProductID].productType);

            Inventory.instance.AddItem(box);
            PlayerJobStates.instance.SetState(CarryState);
            products[selectedProductID].TakeProducts(UI.GetSliderValue());
            // Entries that reach zero or below are dropped, and the UI is redrawn from the
            // shortened list.
            if(products[selectedProductID].amount<=0)
            {
                products.RemoveAt(selectedProductID);
            }
            UI.UpdateUI(products);
        }
    }

    /// <summary>
    /// Linear search by type. A missing type is appended with amount 0 and its new index returned,
    /// so this never fails but can grow the list. Example: with [A:5, B:2], asking for C adds C:0
    /// and returns 2.
    /// </summary>
    public int GetProductIndex(ProductType productType)
    {
        for (int i = 0; i < products.Count; i++)
        {
            if(products[i].productType == productType)
            {
                return i;
            }
        }
        products.Add(new ProductAmount(0, productType));
        return products.Count-1;
    }

    #region EventInterract

    public override bool CheckInterractable()
    {
        
        if (playerJob.CurrentState.CanCarry && playerJob.CurrentState.CanMove)
        {
            return true;
        }
        return false;

    }

    public override void Interract()
    {
        if (CheckInterractable())
        {
            // A carried box is deposited instead of opening the UI, and inventory slot 0 is the
            // one deleted afterwards.
            if (Inventory.instance.SelectedItem is ItemBox)
            {
                
                AddProductsInStorage(Inventory.instance.SelectedItem as ItemBox);
                Inventory.instance.DeleteItem(0);
            }
            else
            {
                
                UI.ShowStorageUI(products);
                playerJob.SetWaitState();
                OnInterractEvent.Invoke();
            }
        }
    }
    #endregion

    /// <summary>
    /// The saved counts replace the stock set in the inspector.
    /// </summary>
    public void Load(GameData gameData)
    {
        // Each saved entry is copied into a fresh ProductAmount before the list is cleared;
        // re-adding through AddProductsInStorage merges repeated types into one entry.
        ProductAmount[] savedProducts = new ProductAmount[gameData.marketData.boxStorageData.savedProducts.Length];
        for (int i = 0; i < savedProducts.Length; i++)
        {
            savedProducts[i] = new ProductAmount(gameData.marketData.boxStorageData.savedProducts[i].amount, gameData.marketData.boxStorageData.savedProducts[i].productType);
        }
        products.Clear();
        AddProductsInStorage(savedProducts);
    }

    public void AddProductsInStorage(ProductAmount[] Products)
    {
        for (int i = 0; i < Products.Length; i++)
        {
            // Adds each amount to the entry for its type, creating a zero entry first when the
            // type is absent.
            products[GetProductIndex(Products[i].productType)].AddProducts(Products[i].amount);
        }
    }

    public void AddProductsInStorage(BoxInfo[] Products)
    {
        for (int i = 0; i < Products.Length; i++)
        {
            
                products[GetProductIndex(Products[i].BoxProductType)].AddProducts(Products[i].ProductsInBox);
   
        }
    }

    public void AddProductsInStorage(ItemBox box)
    {
        products[GetProductIndex(box.Type)].AddProducts(box.Amount);
    }

    public List<ProductAmount> GetProducts()
    {
        // Returns the live list itself, so changes made by callers alter the stock.
        return products;
    }
    public int GetInitPlace()
    {
        return 0;
    }
}


[Serializable]
public class ProductAmount
{
    public int amount;

    public ProductType productType;

    public ProductAmount(int Amount, ProductType ProductType)
    {
        amount = Amount;
        productType = ProductType;
    }

    public void TakeProducts(int Amount)
    {
        // No lower bound here; GiveBoxToPlayer removes the entry once the amount is zero or
        // negative.
        amount -= Amount;
    }

    public void AddProducts(int Amount)
    {
        amount += Amount;
    }
}

public class TruckBoxes : MonoBehaviour
{
}
