/*
 * Keeps a rack hidden, with its colliders off, until a score reaches its threshold, then shows its
 * sprite and turns a collider back on. Start fetches the upgrade and product components that
 * RequireComponent adds.
 */
using UnityEngine;

[RequireComponent(typeof(RackProductsInfo))]
[RequireComponent(typeof(RackUpgrade))]

public class Rack : MonoBehaviour
{
    [SerializeField] private string rackName;
    public string RackName => rackName;

    [SerializeField] private Transform rackPath;
    public Transform RackPath => rackPath;

    public RackUpgrade RackUpgradeing => rackUpgradeing;
    private RackUpgrade rackUpgradeing;

    public RackProductsInfo RackProducts => rackProducts;
    private RackProductsInfo rackProducts;

    [SerializeField] private bool isLock = true;
    [SerializeField] private int neededScoreToUnlock;
    private Sprite UnlockedSprite;

    [Header("Natifications")]
    [SerializeField] private Natification NewRackNatification;
    public void Start()
    {
        this.rackUpgradeing = GetComponent<RackUpgrade>();
        this.rackProducts = GetComponent<RackProductsInfo>();

        // The scene sprite is saved as the unlocked look before it is cleared, so the rack stays
        // invisible until UnlockRack restores it.
        UnlockedSprite = GetComponent<SpriteRenderer>().sprite;
        GetComponent<SpriteRenderer>().sprite = null;
        foreach (var collider in GetComponents<BoxCollider2D>()) collider.enabled = false;
    }

    public void CheckUnlock(int Score)
    {
        // isLock makes this run once, so later high scores do not repeat the notification.
        if (Score >= neededScoreToUnlock && isLock)
        {
            UnlockRack();
        }
    }

    private void UnlockRack()
    {
        isLock = false;
        GetComponent<SpriteRenderer>().sprite = UnlockedSprite;
        // Only the second BoxCollider2D is turned back on; any others stay off from Start.
        GetComponents<BoxCollider2D>()[1].enabled = true;
        NatificationSystem.instance.CreateNatification(NewRackNatification);
    }
}
