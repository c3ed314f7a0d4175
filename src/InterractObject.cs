using System.Collections;
using UnityEngine;

/// <summary>
/// Something the player can act on when its trigger overlaps the player's. A wait object runs the
/// wait bar for WaitTime seconds before Interract.
/// </summary>
public class InterractObject : MonoBehaviour
{
    public bool CanInterracting = true;
    public bool WaitInterracing;
    public float WaitTime;
    public bool AnytimeLeave;
    public Transform SelectedArrowPosition;

    public virtual bool CheckInterractable()
    {
        return CanInterracting;
    }

    public virtual void Interract()
    {
    }

    public virtual void InterractWithWait()
    {
        StartCoroutine(WaitInterract());
    }

    private IEnumerator WaitInterract()
    {
        yield return new WaitForSeconds(WaitTime);
        Interract();
    }

    public virtual void LeaveInterract()
    {
    }
}
