/*
 * Drives one shopper: it builds a random shopping list, takes products from racks into its cart,
 * queues at the conveyor and loses patience while waiting. BuyerInit finds the scene's Conveer and
 * MarketProductManager and starts a five-second rack poll that sends the buyer to the exit or the
 * cashbox when nothing it needs is stocked. Product types are numbered from 1 while
 * ProductsOnRacks is indexed from 0, so type t is read at index t-1. A queue id of 999 marks a
 * buyer not in the conveyor queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class buyer : MonoBehaviour
{
    [SerializeField] private int MinProductInCart = 2;
    [SerializeField] private int MaxProductInCart = 6;
    [SerializeField] private BuyerCart cart;
    [SerializeField] private BuyList NeedProductList;
    [SerializeField] private Sprite[] MentaiSprites; 
    [SerializeField] private AudioClip[] footStepsSounds;
    [SerializeField] private AudioSource AU;

    #region IsSaveProperties
    public int queueInConveerID { get; private set; }
    public bool isAddProductsInConveer { get; private set; }
    public int MentalLevel { get; private set; }

    public int BuyerPrefabID { get; private set; }
    #endregion

    private Conveer conveer;
    private MarketProductManager productManager;
    private Product savedProduct;
    private bool isInit;

    
    public bool IsSavedBuyer;

    private void Start()
    {
        // SetSavedSettings may already have run BuyerInit; isInit keeps it from running twice.
        if(!isInit)
        {
            BuyerInit();
        }
       
            
        // When IsSavedBuyer is set, the loaded list and queue id are kept; only new buyers get
        // random needs and the 999 not-queued id.
        if (!IsSavedBuyer)
        {
            FillNeedProducts();
            queueInConveerID = 999;
        }
            
    }
    private void BuyerInit()
    {
        isInit = true;
        BuyerWalk walk = GetComponent<BuyerWalk>();
        conveer = FindObjectOfType<Conveer>();
        productManager = FindObjectOfType<MarketProductManager>();
        walk.SetConveer(conveer);
        StartCoroutine(CheckProductsOnRack());
    }
    private void FillNeedProducts()
    {
        // Highest enum value as an int; rack indexes 0 to maxCount-1 map to types 1 to maxCount.
        int maxCount = (int)Enum.GetValues(typeof(ProductType)).Cast<ProductType>().Max();
        // The integer overload excludes its upper bound, so the defaults give 2 to 5 picks.
        int ProductRandomCount = UnityEngine.Random.Range(MinProductInCart, MaxProductInCart);
         NeedProductList.ClearList();
        List<int> StockedTypeList = new List<int>();
       if (productManager.EmptyMarket == false)
        {
            for (int i = 0; i < maxCount; i++)
            {
                
                // Rack index i holds type i+1. For example, with stock only at indexes 0 and 2 the
                // list becomes [1, 3], and picks may repeat a type.
                if (productManager.ProductsOnRacks[i].CountOfProduct > 0) { StockedTypeList.Add(i + 1); }
            }
            for (int i = 0; i < ProductRandomCount; i++)
            {
               
                int RandomIndex = UnityEngine.Random.Range(0, StockedTypeList.Count);
                
                ProductType prodtype = (ProductType)StockedTypeList[RandomIndex];
                
                NeedProductList.AddProductToList(prodtype);
            }
        }
        else
        {
           
            for (int i = 0; i < ProductRandomCount; i++)
            {
                // With an empty market the type is drawn from 1 to maxCount-1, since the upper
                // bound is excluded.
                ProductType prodtype = (ProductType)UnityEngine.Random.Range(1, maxCount);
                NeedProductList.AddProductToList(prodtype);
            }
        }
    }

    private IEnumerator CheckProductsOnRack()
    {
        int ExitCooldown = 0;
        while (true)
        {
            yield return new WaitForSeconds(5f);
            bool IsNeededProductInStock = false;
            for (int i = 0; i < NeedProductList.NeedProductList.Count; i++)
            {
                if (productManager.ProductsOnRacks[(int)NeedProductList.NeedProductList[i].NeedProductType-1].CountOfProduct > 0)
                    IsNeededProductInStock = true;
            }
            // ExitCooldown is read before it grows by 5, so the earliest give-up is on the fifth
            // pass, about 25 seconds in. It is never reset, so after that any pass with none of
            // the needs stocked ends the poll.
            if (!IsNeededProductInStock && ExitCooldown >= 20)
            {
                if (cart.Products.Count == 0)
                {
                    GetComponent<BuyerWalk>().GoingToExit();
                    // Clearing the list makes BuyedAllProducts report true.
                    NeedProductList.ClearList();
                    yield break;
                }
                else
                {
                    GetComponent<BuyerWalk>().GoingToCashbox();
                    NeedProductList.ClearList();
                    yield break;
                }
            }
            ExitCooldown += 5;
        }
    }

    public void TakeProductFromRack(ref Rack SelectedRack)
    {
        
        // -1 means the rack's type is not on the list.
        int needProductRackID = NeedProductList.GetNeededProductID(SelectedRack.RackProducts.ProductType);
        if (needProductRackID != -1)
        {
            // DeleteProduct's return is used as the count actually taken and is subtracted from
            // the need; each unit is a random Product from the rack, priced with the rack's level.
            int ProductsCountFromRack = SelectedRack.RackProducts.DeleteProduct(NeedProductList.NeedProductList[needProductRackID].NeedCount);
            NeedProductList.DeleteProduct(needProductRackID, ProductsCountFromRack);
          
               
                for (int i = 0; i < ProductsCountFromRack; i++)
                {
                    int randProduct = UnityEngine.Random.Range(0, SelectedRack.RackProducts.ProductList.Length);
                    savedProduct = SelectedRack.RackProducts.ProductList[randProduct];
                    cart.AddProduct(savedProduct, SelectedRack.RackUpgradeing.RackLevel);
                }
          
        }
    }
    public bool CheckRackType(Rack rack)
    {
        // Only bought racks count; this if governs the whole loop.
        if(rack.RackUpgradeing.RackBuyed)
        for (int i = 0; i < NeedProductList.NeedProductList.Count; i++)
        {
            if (NeedProductList.NeedProductList[i].NeedProductType == rack.RackProducts.ProductType)
                return true;
        }
        return false;
    }

    public bool BuyedAllProducts()
    {
        if (NeedProductList.NeedProductList.Count == 0)
        {
            return true;
        }
        return false;
    }

    public void StayOnCashbox()
    {
        conveer.AddBuyerToList(GetComponent<buyer>());
        StartCoroutine(ChangeingMental(false));
    }

    public void AddProductsToConveer()
    {
        // The flag blocks a second unloading run until DeselectIsAddProduct clears it.
        if (!isAddProductsInConveer)
        {
            isAddProductsInConveer = true;
            StartCoroutine(AddProducts(cart.Products, cart.ProductsCosts));
        }
    }

    private IEnumerator AddProducts(List<Product> Products,List<ProductCost> costs)
    {
        BuyerWalk walk = GetComponent<BuyerWalk>();
        // Polls once a second until the walk has stopped.
        while (walk.isWalk)
        {
            yield return new WaitForSeconds(1f);
            if (!walk.isWalk)
                break;

        }
        conveer = FindObjectOfType<Conveer>();
        // Products and costs are parallel lists: costs[i] prices Products[i]. Items go on 0.5
        // seconds apart.
        for (int i = 0; i < Products.Count; i++)
        {
            conveer.AddProductToConveer(Products[i],costs[i].productCost);
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator ChangeingMental(bool IsActived)
    {
        
        // A fresh wait starts at level 0; a restored buyer keeps its saved level.
        if (IsActived == false)
        {
            MentalLevel = 0;
        }
        // Each level lasts 45 seconds and shows MentaiSprites[level], so indexes 0 to 2 are
        // needed; from level 0 the buyer leaves the queue after 135 seconds.
        while (MentalLevel < 3)
        {

            ShowMentalUI(MentalLevel);
            yield return new WaitForSeconds(45);
            MentalLevel++;

        }

        conveer.DeleteBuyerFromList(queueInConveerID);

    }

    void ShowMentalUI(int mentalLevel)
    {
        transform.GetChild(0).gameObject.SetActive(true);

        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = MentaiSprites[mentalLevel];
    }

    void DisableMentalUI()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void LeaveFromCashbox()
    {
        queueInConveerID = 999;
        // Stops every coroutine on this buyer, including the rack poll and the patience countdown.
        StopAllCoroutines();
        DisableMentalUI();
    }

    public void SetQueueId(int id)
    {
        queueInConveerID = id;
    }
    public void PlayStepSound()
    {
        // Picks from index 1 up, then swaps the played clip into slot 0 so it cannot be chosen
        // next time; at least two clips are needed. Example: [a, b, c] with pick 2 plays c and
        // leaves [c, b, a].
        int randomStepSound = UnityEngine.Random.Range(1, footStepsSounds.Length);
        AU.clip = footStepsSounds[randomStepSound];
        AU.PlayOneShot(AU.clip);
        footStepsSounds[randomStepSound] = footStepsSounds[0];
        footStepsSounds[0] = AU.clip;
    }

    public BuyerCart GetBuyerCart()
    {
        return cart;
    }
    public BuyList GetBuyList()
    {
        return NeedProductList;
    }

    public void DeselectIsAddProduct()
    {
        isAddProductsInConveer = false;
    }

    public void SetSavedSettings(BuyerData data)
    {
        // Runs BuyerInit here so conveer is set before its use below.
        BuyerInit();
        // The cart arrays are parallel; the cost entry at each index gives the rack level for the
        // product at that index.
        for (int i = 0; i < data.savedBuyerCart.productsCostsInCart.Length; i++)
        {
            Product prod = ScriptableObject.CreateInstance<Product>();
            prod.SetSavedProperties(data.savedBuyerCart.productsInCart[i]);
                cart.AddProduct(prod, data.savedBuyerCart.productsCostsInCart[i].RackLevel);
        }

        for (int i = 0; i < data.savedBuyerList.neededProductList.Length; i++)
        {
            // Each needed entry is rebuilt by adding its type needCount times.
            for (int j = 0; j < data.savedBuyerList.neededProductList[i].needCount; j++)
            {
                NeedProductList.AddProductToList(data.savedBuyerList.neededProductList[i].needProductType);
            }
        }
        queueInConveerID = data.queueInConveerID;

        // A queued buyer returns to the cashbox and resumes patience from its saved level.
        if (queueInConveerID!=999)
        {
            GetComponent<BuyerWalk>().GoingToCashbox();
            conveer.AddSavedBuyerToList(GetComponent<buyer>());
            MentalLevel = data.mentalLevel;
            StartCoroutine(ChangeingMental(true));
        }
      
    }

    public void SetPrefabID(int ID)
    {
        BuyerPrefabID = ID;
    }
}



/// <summary>
/// Count and type pair, read by buyer through BuyList entries.
/// </summary>
[Serializable]
public class NeededProduct
{
    public int NeedCount;
    public ProductType NeedProductType;

    public NeededProduct(int needCount, ProductType needProductType)
    {
        NeedCount = needCount;
        NeedProductType = needProductType;
    }
}
