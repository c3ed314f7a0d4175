/*
 * Shows each tax amount with a dollar sign; taxes must have at least as many entries as taxTexts.
 */
using TMPro;
using UnityEngine;

public class TaxUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI[] taxTexts;

    public void UpdateTexts(Tax[] taxes)
    {
        for(int i = 0; i < taxTexts.Length; i++)
        {
            taxTexts[i].text = taxes[i].taxValue.ToString() + "$";
        }
    }
}
