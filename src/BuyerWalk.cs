using UnityEngine;

/// <summary>
/// Walks a buyer along the racks' route while shopping, then to his place in the till queue, and
/// out through the spawn point.
/// </summary>
public class BuyerWalk : MonoBehaviour
{
    [SerializeField] private float speed = 2f;
    [SerializeField] private Vector2 queueStep = new Vector2(0, -1);
    [SerializeField] private bool isTutorial;

    private Rack[] racks;
    private int selectedPath;
    private Vector3 target;
    private bool goToCashbox;
    private bool goToExit;
    private BuyerSpawner parentSpawn;
    private Conveer conveer;
    private buyer Buyer;

    public bool isWalk { get; private set; }

    #region IsSaveProperties
    public int SelectedPath { get => selectedPath; }
    public bool GoToCashbox { get => goToCashbox; }
    public bool GoToExit { get => goToExit; }
    public bool IsTutorial { get => isTutorial; }
    #endregion

    private void Awake()
    {
        Buyer = GetComponent<buyer>();
    }

    private void Start()
    {
        if (racks == null)
        {
            SetPaths();
        }
    }

    /// <summary>
    /// The route is every rack's RackPath, in the racks' order.
    /// </summary>
    public void SetPaths()
    {
        racks = FindObjectsOfType<Rack>();
    }

    private void Update()
    {
        if (isWalk)
        {
            Vector3 way = target - transform.position;
            float step = speed * Time.deltaTime;
            if (way.sqrMagnitude > step * step)
            {
                way.Normalize();
                transform.position += way * step;
                return;
            }
            transform.position = target;
            isWalk = false;
            OnArrive();
        }
        else if (!goToCashbox && !goToExit)
        {
            GoToNextRack();
        }
    }

    /// <summary>
    /// The next rack on the route, wrapping round, whose type the buyer still wants.
    /// </summary>
    private void GoToNextRack()
    {
        if (Buyer.BuyedAllProducts())
        {
            GoingToCashbox();
            return;
        }
        for (int i = 0; i < racks.Length; i++)
        {
            int path = (selectedPath + i) % racks.Length;
            if (Buyer.CheckRackType(racks[path]))
            {
                selectedPath = path;
                WalkTo(racks[path].RackPath.position);
                return;
            }
        }
    }

    private void OnArrive()
    {
        if (goToExit)
        {
            parentSpawn.DeleteBuyer(gameObject);
            Destroy(gameObject);
        }
        else if (goToCashbox)
        {
            if (Buyer.queueInConveerID == 999)
            {
                Buyer.StayOnCashbox();
            }
        }
        else
        {
            Rack rack = racks[selectedPath];
            Buyer.TakeProductFromRack(ref rack);
            if (Buyer.BuyedAllProducts())
            {
                GoingToCashbox();
            }
            else
            {
                selectedPath = (selectedPath + 1) % racks.Length;
            }
        }
    }

    private void WalkTo(Vector3 position)
    {
        target = position;
        isWalk = true;
    }

    public void GoingToCashbox()
    {
        if (goToCashbox || goToExit)
        {
            return;
        }
        goToCashbox = true;
        ChangePositionOnCashBox();
    }

    /// <summary>
    /// The queue place: the till point plus one step for each buyer ahead.
    /// </summary>
    public void ChangePositionOnCashBox()
    {
        WalkTo(conveer.transform.position + (Vector3)(queueStep * conveer.PositionInQueue(Buyer)));
    }

    public void GoingToExit()
    {
        goToExit = true;
        WalkTo(parentSpawn.transform.position);
    }

    public void SetParentSpawn(BuyerSpawner spawner)
    {
        parentSpawn = spawner;
    }

    public void SetConveer(Conveer Conveer)
    {
        conveer = Conveer;
    }

    public Conveer GetConveer()
    {
        return conveer;
    }

    public void SetSavedSettings(int savedPath)
    {
        selectedPath = savedPath;
    }
}
