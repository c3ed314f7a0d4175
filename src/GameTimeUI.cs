using TMPro;
using UnityEngine;

public class GameTimeUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI dayText;

    /// <summary>
    /// The time counts minutes of the day: 480 is shown as "08:00".
    /// </summary>
    public void UpdateTimeText(int minutes)
    {
        timeText.text = (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
    }

    public void UpdateDayText(int day)
    {
        dayText.text = day.ToString();
    }
}
