/*
 * Writes one money string with one decimal place to every assigned text, so 12.34 and '$' show as
 * ":12.3$".
 */
using TMPro;
using UnityEngine;

public class MoneyUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI[] MoneyText;

    public void UpdateMoneyUI(float money, char moneyChar)
    {
        for(int i = 0; i < MoneyText.Length; i++)
        {
            MoneyText[i].text = ":" + money.ToString("0.0") + moneyChar;
        }
    }
}
