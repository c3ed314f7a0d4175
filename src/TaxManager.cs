/*
 * Counts days, and on every third day it first ends the game if any tax is still owed, then adds
 * each adder object's new charge. Each charge therefore has to be paid before the next third day.
 * PayTax clears one tax in full when there is enough money.
 */
using UnityEngine;

public class TaxManager : MonoBehaviour, IDataLoad
{
    [SerializeField] private TaxContainer taxContainer;
    [SerializeField] private TaxUI taxUI;
    [SerializeField] private MoneyManager moneyManager;

    private int taxDay = 0;
    private TaxAdderObject[] TaxObjects;

    public int TaxDay { get { return taxDay; } }


    private void Start()
    {
        TaxObjects = FindObjectsOfType<TaxAdderObject>();
    }
    /// <summary>
    /// There is no partial payment: with less money than the amount owed, nothing changes.
    /// </summary>
    public void PayTax(int taxType)
    {
        if(moneyManager.Money >= taxContainer.GetTaxValue((TaxType)taxType))
        {
            moneyManager.RemoveMoney(taxContainer.GetTaxValue((TaxType)taxType));
            taxContainer.PayTax((TaxType)taxType, taxContainer.GetTaxValue((TaxType)taxType));
            taxUI.UpdateTexts(taxContainer.GetTaxes());
        }
    }
    public void AddTaxDay()
    {
        taxDay++;
        if (taxDay >= 3)
        {
            taxDay = 0;
            AddTaxValues();
        }
    }
    private void AddTaxValues()
    {
        CheckTaxDay();
        foreach (var tax in TaxObjects)
        {
            tax.AddTax();
        }
        taxUI.UpdateTexts(taxContainer.GetTaxes());
    }
    private void CheckTaxDay()
    {
        for(int i = 0; i < taxContainer.GetTaxes().Length; i++)
        {
            if(taxContainer.GetTaxes()[i].taxValue > 0)
            {
                // Called once for each tax still above zero.
                GameoverManager.instance.Gameover();
            }
        }
    }

    public void SetTutorialTaxDay()
    {
        // The next AddTaxDay makes it 7, which passes the check at once and triggers the tax step.
        taxDay = 6;
    }

    public void Load(GameData gameData)
    {
        taxDay = gameData.marketData.taxesData.taxDay;
    }

    public int GetInitPlace()
    {
        return 0;
    }
}
