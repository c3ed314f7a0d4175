using UnityEngine.Events;

public class EventInterractObject : InterractObject
{
    public UnityEvent OnInterractEvent;
    public UnityEvent OnLeaveEvent;

    public override void Interract()
    {
        OnInterractEvent.Invoke();
    }
}
