/*
 * A dirt spot washed with a timed interaction while the player is in the Wash state.
 * InterractWithWait puts the player in the wait state and starts the wash animation and particles.
 * Interract ends the animation, restores the previous state, fires onDirtWash and destroys the
 * object. Its OnDestroy then tells both the global DirtSpawner and the parent DirtSpawn that it is
 * gone.
 */
using UnityEngine;
using UnityEngine.Events;

public class Dirt : InterractObject
{
    private PlayerJobStates jobStates;
    private DirtSpawner dirtSpawner;
    private DirtSpawn ParentSpawn;
    [SerializeField] private AudioClip WashClip;
    [SerializeField] private UnityEvent onDirtWash;

    [SerializeField] private ParticleSystem puddleParticle;
    [SerializeField] private ParticleSystem waterSplashParticle;
    protected new void Start()
    {
        // Makes PlayerInterract start this object through InterractWithWait instead of calling
        // Interract directly.
        WaitInterracing = true;
        jobStates = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerJobStates>();
        dirtSpawner = FindObjectOfType<DirtSpawner>();
    }

    public void SetParentSpawn(DirtSpawn spawn)
    {
        ParentSpawn = spawn;
    }
    /// <summary>
    /// Replaces the inspector event, so the caller's listeners run on wash instead.
    /// </summary>
    public void SetWashEvent(UnityEvent Event)
    {
        onDirtWash = Event;
    }

    public override void Interract()
    {
        jobStates.GetComponent<PlayerAnimation>().EndAnimation("DirtWash");
        jobStates.ReturnPreviousState();
        
        onDirtWash.Invoke();
        Destroy(gameObject);
    }

    public override void InterractWithWait()
    {
        jobStates.SetWaitState();
        jobStates.GetComponent<PlayerAnimation>().PlayAnimation("DirtWash", WashClip);
        puddleParticle.Play();
        waterSplashParticle.Play();
        base.InterractWithWait();
    }

    public override bool CheckInterractable()
    {
        if (jobStates != null)
        {
            if (jobStates.CurrentState.StateType == PlayerStateType.Wash && CanInterracting == true)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    private void OnDestroy()
    {
        dirtSpawner.DeleteDirt();
        ParentSpawn.DeleteDirt();
    }

}
