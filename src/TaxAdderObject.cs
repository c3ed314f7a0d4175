/*
 * Adds a fixed amount to one tax kind in the shared TaxContainer each time AddTax is called, but
 * only while unlocked. UnlockTax and BlockTax switch that state.
 */
using UnityEngine;


public class TaxAdderObject: MonoBehaviour
{
    [SerializeField] private TaxType taxType;
    [SerializeField] private float taxAddAmount;

    [SerializeField] private bool taxActive;

    public void AddTax()
    {
        if(taxActive)
        TaxContainer.instance.AddTax(taxType, taxAddAmount);
        
    }

    public void UnlockTax()
    {
        taxActive = true;
    }
    public void BlockTax()
    {
        taxActive = false;
    }



}
