[System.Serializable]
public class TimeData
{
    public int day;
    public int time;
    public bool isDayEnded;

    public TimeData(int Day, int Time, bool IsDayEnded)
    {
        day = Day;
        time = Time;
        isDayEnded = IsDayEnded;
    }
}
