/*
 * Shows the parent Rack's product sprite and fill count in the player's info panel once the rack
 * is bought. CheckInterractable refreshes the panel and marks this object as selected as a side
 * effect. LeaveInterract clears the panel only if this object is still selected. UpdateInfo
 * rewrites the contents without changing the selection.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProductsInRackInformation : InterractObject
{  
    private Rack mainRack;
    private RackInfoActiveSwicher playerUIInfo;
    [SerializeField] private ProductsInformation productsInfo;
    private void Awake()
    {
        mainRack = transform.parent.GetComponent<Rack>();
        // The panel is found by a fixed child path under the Player-tagged object: child 1, then
        // its child 1.
        playerUIInfo = GameObject.FindGameObjectWithTag("Player").transform.GetChild(1).GetChild(1).GetComponent<RackInfoActiveSwicher>();
    }

    public override bool CheckInterractable()
    {
        if(mainRack.RackUpgradeing.RackBuyed == true)
        {
            UpdateUIInfo();
            return true;
        }
        return false;
        
    }

    public override void LeaveInterract()
    {
        playerUIInfo.DeleteInfoObject(gameObject);
    }
    public void UpdateUIInfo()
    {
        playerUIInfo.SetInfoObject(gameObject);
        playerUIInfo.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = productsInfo.Products[(int)mainRack.RackProducts.ProductType].ProductTypeSprite;
        // Shows stock over capacity, e.g. "12/20".
        playerUIInfo.transform.GetChild(0).GetChild(1).GetComponent<TextMeshProUGUI>().text = mainRack.RackProducts.ProductsInRack.ToString() + "/" + mainRack.RackProducts.MaxProductsInRack.ToString();
    }

    public void UpdateInfo()
    {
        playerUIInfo.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = productsInfo.Products[(int)mainRack.RackProducts.ProductType].ProductTypeSprite;
        playerUIInfo.transform.GetChild(0).GetChild(1).GetComponent<TextMeshProUGUI>().text = mainRack.RackProducts.ProductsInRack.ToString() + "/" + mainRack.RackProducts.MaxProductsInRack.ToString();
    }
}
