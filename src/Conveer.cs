/*
 * Runs a checkout belt where buyers queue by numbered id and the buyer with the lowest id unloads
 * products, which spawn under ProductSpawnArea with their costs kept in a parallel list. Each
 * scanned code reports through CheckProduct, and once the count matches the products added,
 * DeleteProductFromConveer pays out and starts a coroutine. That coroutine destroys the products
 * one by one, removes the front buyer, shifts the remaining ids down and has the next buyer
 * unload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Conveer : MonoBehaviour
{

    [SerializeField] GameObject ProductPrefab;

    [SerializeField] Transform ProductSpawnArea;
    [SerializeField] Transform SpawnPosition;

    [SerializeField] Image codeImg;
    [SerializeField] GameObject codePanel;

    [SerializeField] ParticleSystem MoneyParticle;
    [SerializeField] ProductMover codeMove;
    [SerializeField] MoneyManager money;
    [SerializeField] DirtSpawner dirtCounter;

    /// <summary>
    /// Products placed for the current buyer; compared against CheckedProducts to detect the last
    /// scan.
    /// </summary>
    int ProductsInConveer;

    List<float> ProductsCost;

    int CheckedProducts;

    /// <summary>
    /// isCodeChecking is true while a code panel is open, which freezes the other products;
    /// isProductsDeleting stops a second clearing coroutine from starting.
    /// </summary>
    bool isCodeChecking;
    bool isProductsDeleting;
    public bool IsCodeChecking { get { return isCodeChecking; } }

    List<buyer> BuyersOnConveer;

    private void Start()
    {
        BuyersOnConveer = new List<buyer>();
        ProductsCost = new List<float>();
    }

    public void AddProductToConveer(Product product,float cost)
    {
        GameObject addProduct = Instantiate(ProductPrefab, ProductSpawnArea);
        addProduct.GetComponent<Rigidbody2D>().mass = product.Mass;
        addProduct.GetComponent<Image>().sprite = product.ProductTexture;
        addProduct.GetComponent<ProductInConveer>().conveer = GetComponent<Conveer>();
        addProduct.GetComponent<ProductInConveer>().SetColor(product.ProductColor);
        ProductsCost.Add(cost);
        ProductsInConveer++;
    }

    private float CalculateProductsCost(List<float> Costs)
    {
        float cost = 0f;
        for (int i = 0; i < Costs.Count; i++)
        {
            cost += Costs[i];
        }
        return cost;
    }

    public void DeleteProductFromConveer()
    {
        ProductsInConveer = 0;
        // Total cost minus half of it scaled by the dirt percentage and a quarter of it scaled by
        // the front buyer's mental level, rounded up. Example: costs 10 and 20, DirtPercent 0.2
        // and MentalLevel 0.4 give 30 - 3 - 3 = 24.
        float cost = (float)Math.Ceiling(CalculateProductsCost(ProductsCost) - ((CalculateProductsCost(ProductsCost) / 2) * dirtCounter.DirtPercent)- ((CalculateProductsCost(ProductsCost) / 4) * BuyersOnConveer[GetFirstBuyer()].MentalLevel));
        money.AddMoney(cost);
        MarketStats.instance.MoneyStatistics.AddRenevue(cost);
        MoneyParticle.Play();
        StartCoroutine(DeletingProductsOnConveer());
    }
    public void AddBuyerToList(buyer Buyer)
    {       
        BuyersOnConveer.Add(Buyer);
        // Only a buyer joining an empty queue unloads at once; later buyers wait for the clearing
        // coroutine to call them.
        if (BuyersOnConveer.Count == 1)
        {
            int buyerId = GetFirstBuyer();
            BuyersOnConveer[buyerId].AddProductsToConveer();
        }
        // A buyer arriving with id 999 takes the last list index as its queue id.
        if (Buyer.queueInConveerID == 999)
        {
            SetQueueIdToBuyerForNewBuyer();
        }

        ChangeBuyersPosition();
    }

    public void AddSavedBuyerToList(buyer Buyer)
    {
        BuyersOnConveer.Add(Buyer);
    }

    /// <summary>
    /// AddSavedBuyerToList assigns no ids and moves no one, so this call is what makes the front
    /// buyer unload; an empty queue does nothing.
    /// </summary>
    public void AddSavedProducts()
    {
        if (BuyersOnConveer.Count != 0)
        {
            int buyerId = GetFirstBuyer();
            BuyersOnConveer[buyerId].AddProductsToConveer();
        }
    }

    private void SetQueueIdToBuyerForNewBuyer()
    {
        BuyersOnConveer[BuyersOnConveer.Count - 1].SetQueueId(BuyersOnConveer.Count - 1);
    }

    /// <summary>
    /// Every buyer behind the removed queue id moves one slot forward, so this must run only right
    /// after that buyer is removed.
    /// </summary>
    private void SetQueueIdForAllBuyers(int removedId)
    {
        for (int i = 0; i < BuyersOnConveer.Count; i++)
        {
            if (BuyersOnConveer[i].queueInConveerID > removedId)
                BuyersOnConveer[i].SetQueueId(BuyersOnConveer[i].queueInConveerID - 1);
        }
    }
    public void DeleteBuyerFromList(int id)
    {
        // Id 0 is the front buyer, whose products are cleared first; the coroutine removes that
        // buyer afterwards, and the call does nothing while clearing already runs.
        if (id == 0)
        {
            if (!isProductsDeleting)
            {
                ProductsInConveer = 0;
                codePanel.SetActive(false);
                isCodeChecking = false;
                StartCoroutine(DeletingProductsOnConveer());
            }
        }
        else
        {
            int index = BuyersOnConveer.FindIndex(b => b.queueInConveerID == id);
            BuyersOnConveer[index].GetComponent<BuyerWalk>().GoingToExit();
            BuyersOnConveer[index].GetComponent<buyer>().LeaveFromCashbox();
            BuyersOnConveer.RemoveAt(index);
            // Removing id 2, for example, turns ids 3 and 4 into 2 and 3.
            SetQueueIdForAllBuyers(id);
            ChangeBuyersPosition();
        }
    }


    private IEnumerator DeletingProductsOnConveer()
    {
        int BuyerId = GetFirstBuyer();
        isProductsDeleting = true;
        // The child count is read once; Destroy takes effect at the end of the frame, so after
        // each half-second wait the next product sits at child index 0.
        for (int i = 0, count = ProductSpawnArea.childCount; i < count; i++)
        {
            yield return new WaitForSeconds(0.5f);
            Destroy(ProductSpawnArea.GetChild(0).gameObject);
        }
        CheckedProducts = 0;
        // Read before removal so the ids behind it can shift down by one.
        int leftId = BuyersOnConveer[BuyerId].queueInConveerID;
        BuyersOnConveer[BuyerId].GetComponent<BuyerWalk>().GoingToExit();
        BuyersOnConveer[BuyerId].GetComponent<buyer>().LeaveFromCashbox();
        BuyersOnConveer.RemoveAt(BuyerId);
        ProductsCost.Clear();
        SetQueueIdForAllBuyers(leftId);
        BuyerId = GetFirstBuyer();
        if (BuyersOnConveer.Count != 0)
        {
            if (BuyersOnConveer[BuyerId].isAddProductsInConveer)
            {
                BuyersOnConveer[BuyerId].DeselectIsAddProduct();
            }
            BuyersOnConveer[BuyerId].AddProductsToConveer();
        }
        ChangeBuyersPosition();
        isProductsDeleting = false;
    }

    private int GetFirstBuyer()
    {
        // Returns the list index of the lowest queue id below 100; ties keep the earlier entry,
        // and index 0 is returned when none qualifies.
        int minQueueID = 100;
        int index = 0;
        for (int i = 0; i < BuyersOnConveer.Count; i++)
        {
            if(BuyersOnConveer[i].queueInConveerID < minQueueID)
            {
                minQueueID = BuyersOnConveer[i].queueInConveerID;
                index = i;
            }
        }
        return index;
    }
    
    public void ChangeBuyersPosition()
    {
        for (int i = 0; i < BuyersOnConveer.Count; i++)
        {
            BuyersOnConveer[i].GetComponent<BuyerWalk>().ChangePositionOnCashBox();
        }
    }

    public void CheckProduct()
    {
        CheckedProducts++;
        isCodeChecking = false;
        if (CheckedProducts == ProductsInConveer)
        {
            DeleteProductFromConveer();

        }
    }
    
    public void CreateCode(Color productColor)
    {
        codePanel.SetActive(true);
        codeImg.color = productColor;
        codeMove.ChangeStartPosition();
        isCodeChecking = true;
    }

    /// <summary>
    /// Returns the list index, not the queue id, or the list count when the buyer is absent.
    /// </summary>
    public int PositionInQueue(buyer Buyer)
    {
        for (int i = 0; i < BuyersOnConveer.Count; i++)
        {
            if (BuyersOnConveer[i] == Buyer)
            {
                return i;
            }
        }
       
        return BuyersOnConveer.Count;
    }
}
