/*
 * Advances an in-game clock one unit at a time from physics steps and ends the day once the clock
 * reaches dayEndTime, then waits for StartNewDay. BlockTime pauses the clock independently of the
 * day ending. The day, time and ended flag are restored through Load.
 */
using UnityEngine;

public class GameTime : MonoBehaviour, IDataLoad
{
    [SerializeField] private int day = 1;
    [SerializeField] private int time;
    [SerializeField] private float timeSpeed;
    [SerializeField] private int dayStartTime;
    [SerializeField] private int dayEndTime;
    [SerializeField] private GameTimeUI UI;
    [SerializeField] private Time_end_day DayEnded;
    public bool isDayEnded { get; private set; }
    private float localtime;
    private bool IsBlockTime;

    private void Start()
    {
        UI.UpdateTimeText(time);
        UI.UpdateDayText(day);
    }

    private void FixedUpdate()
    {
        if(!isDayEnded && !IsBlockTime)
        {
            // Inside FixedUpdate, deltaTime is the fixed step. Any excess over 1 is dropped rather
            // than carried, so each unit takes at least 1/timeSpeed seconds.
            localtime += Time.deltaTime * timeSpeed;
            if (localtime > 1)
            {
                AddSecond();
                localtime = 0;
            }
        }
    }

   

    private void AddSecond()
    {
        time += 1;
        
        if(time >= dayEndTime)
        {
            isDayEnded = true;
            DayEnded.EndDay();
        }
        UI.UpdateTimeText(time);
    }

    public void StartNewDay()
    {
        day++;
        UI.UpdateDayText(day);
        time = dayStartTime;
        isDayEnded = false;
        UI.UpdateTimeText(time);
    }

    public TimeData GetTimeData()
    {
        return new TimeData(day, time, isDayEnded);
    }

    public void Load(GameData gameData)
    {
        time = gameData.marketData.timeData.time;
        day = gameData.marketData.timeData.day;
        isDayEnded = gameData.marketData.timeData.isDayEnded;

        UI.UpdateTimeText(time);
        UI.UpdateDayText(day);

        // Reinvokes the end-of-day handlers so a game saved after the day ended resumes in that
        // state.
        if (isDayEnded)
        {
            DayEnded.EndDay();
        }

    }

    public int GetInitPlace()
    {
        return 750;
    }
    public void BlockTime()
    {
        IsBlockTime = true;
    }
    public void UnBlockTime()
    {
        IsBlockTime = false;
    }
}
