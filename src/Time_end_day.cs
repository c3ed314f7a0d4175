/*
 * Forwards the end of the day to its configured event. It also sets the end-day button and its
 * localized label from two conditions: whether the day has ended and whether buyers are still in
 * the market.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Events;
using UnityEngine.UI;

public class Time_end_day : MonoBehaviour
{
    [SerializeField] private UnityEvent EndDayEvent;
    [SerializeField] private BuyerSpawner Spawner;
    [SerializeField] private GameTime gameTime;
    [SerializeField] private GameObject EndDayButton;
    [SerializeField] private TextMeshProUGUI EndDayText;
    [SerializeField] private LocalizedString endDayLocalString;

    [SerializeField] private string endDayKey;
    [SerializeField] private string buyerInMarketKey;
    [SerializeField] private string dayIsNotOverKey;

    public void EndDay()
    {
        EndDayEvent.Invoke();
    }

    /// <summary>
    /// The three branches cover every combination. An ended day with no buyers enables the button
    /// with endDayKey, an ended day with buyers disables it with buyerInMarketKey, and an
    /// unfinished day disables it with dayIsNotOverKey.
    /// </summary>
    public void CheckButtonEnable()
    {
        if(!Spawner.IsBuyersInMarket()
            && gameTime.isDayEnded == true)
        {
            EndDayButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
            // Switching the entry key on the shared LocalizedString before reading it picks which
            // message is shown.
            endDayLocalString.TableEntryReference = endDayKey;
            EndDayText.text = endDayLocalString.GetLocalizedString();
        }
        else if(Spawner.IsBuyersInMarket()
            && gameTime.isDayEnded == true)
        {
            EndDayButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
            endDayLocalString.TableEntryReference = buyerInMarketKey;
            EndDayText.text = endDayLocalString.GetLocalizedString();
        }
        else if (!gameTime.isDayEnded)
        {
            EndDayButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
            endDayLocalString.TableEntryReference = dayIsNotOverKey;
            EndDayText.text = endDayLocalString.GetLocalizedString();
        }
    }
}
