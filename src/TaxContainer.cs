/*
 * Stores one running amount per tax kind in an array indexed by TaxType and shared through a
 * single instance. Amounts grow through AddTax, drop through PayTax and are restored in Load.
 * Indexing and the names built in InitTaxes line up only if TaxType values run 0, 1, 2 in order.
 */
using System;
using UnityEngine;


[Serializable]
public class Tax
{
    public string taxName;
    public float taxValue;

    public void PayTax(float payedValue)
    {
        // Overpayment is not kept as credit: owing 50 and paying 80 leaves 0.
        taxValue -= payedValue;
        if(taxValue < 0)
        {
            taxValue = 0;
        }
    }
    public void AddTaxValue(float Value)
    {
        taxValue += Value;
    }
}


public class TaxContainer : MonoBehaviour, IDataLoad
{
    public static TaxContainer instance;

    [SerializeField] private Tax[] taxes;


    private void Start()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        // Entries set in the inspector are kept; only an empty array is built from the enum.
        if (taxes.Length == 0)
        {
            InitTaxes();
            GetComponent<TaxUI>().UpdateTexts(taxes);
        }
            
    }

    private void InitTaxes()
    {
        taxes = new Tax[Enum.GetValues(typeof(TaxType)).Length];
        for(int i = 0; i < taxes.Length; i++)
        {
            taxes[i] = new Tax();
            taxes[i].taxName = Enum.GetName(typeof(TaxType), i);
        }
    }
    public void AddTax(TaxType taxType, float value)
    {
         taxes[(int)taxType].AddTaxValue(value);
    }
    public void PayTax(TaxType taxType, float amount)
    {
        taxes[(int)taxType].PayTax(amount);
    }
    public float GetTaxValue(TaxType taxType)
    {
        return taxes[(int)taxType].taxValue;
    }

    public Tax[] GetTaxes()
    {
        return taxes;
    }

    public void Load(GameData gameData)
    {
        InitTaxes();
        // The saved array replaces the freshly built one, so its length and names come from the
        // save, and later changes write into that same array.
        taxes = gameData.marketData.taxesData.taxes;
        for(int i = 0; i < gameData.marketData.taxesData.taxes.Length; i++)
        {
            taxes[i] = gameData.marketData.taxesData.taxes[i];
        }
        GetComponent<TaxUI>().UpdateTexts(taxes);
    }

    public int GetInitPlace()
    {
        return 0;
    }
}
