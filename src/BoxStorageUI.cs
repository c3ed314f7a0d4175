using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The storage panel: a button for each stock entry, a slider for the box amount, and the take and
/// close buttons.
/// </summary>
public class BoxStorageUI : MonoBehaviour, IBlockPanel
{
    [SerializeField] private GameObject storagePanel;
    [SerializeField] private BoxStorage storage;
    [SerializeField] private Button[] productButtons;
    [SerializeField] private Slider amountSlider;
    [SerializeField] private Button takeButton;
    private PanelsScreenBlocks panelsScreenBlocks;

    public void SetPanelsScreenBlock(PanelsScreenBlocks panels)
    {
        panelsScreenBlocks = panels;
    }

    public void ShowStorageUI(List<ProductAmount> products)
    {
        storagePanel.SetActive(true);
        panelsScreenBlocks.AddPanel(this);
        UpdateUI(products);
    }

    /// <summary>
    /// Lists each entry as "type: amount"; the slider offers at most the selected entry's stock
    /// and the player's carry limit.
    /// </summary>
    public void UpdateUI(List<ProductAmount> products)
    {
        for (int i = 0; i < productButtons.Length; i++)
        {
            productButtons[i].gameObject.SetActive(i < products.Count);
            if (i < products.Count)
            {
                productButtons[i].GetComponent<TextMeshProUGUI>().text = products[i].productType + ": " + products[i].amount;
            }
        }
        if (storage.getSelectedProductId() >= products.Count)
        {
            storage.changeSelectedProductID(0);
        }
        takeButton.interactable = products.Count > 0;
        if (products.Count > 0)
        {
            amountSlider.maxValue = System.Math.Min(products[storage.getSelectedProductId()].amount, PlayerCharacteristics.instance.MaxBoxPortability);
            amountSlider.value = amountSlider.maxValue;
        }
    }

    public void SelectProduct(int id)
    {
        storage.changeSelectedProductID(id);
        UpdateUI(storage.GetProducts());
    }

    public int GetSliderValue()
    {
        return (int)amountSlider.value;
    }

    public void CloseBlockPanel()
    {
        storagePanel.SetActive(false);
        if (PlayerJobStates.instance.CurrentState.StateType == PlayerStateType.Wait)
        {
            PlayerJobStates.instance.ReturnPreviousState();
        }
    }
}
