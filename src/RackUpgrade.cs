using UnityEngine;

public class RackUpgrade : MonoBehaviour
{
    [SerializeField] private bool rackBuyed;
    [SerializeField] private int rackLevel = 1;

    public bool RackBuyed { get => rackBuyed; }
    public int RackLevel { get => rackLevel; }

    public void SetSaveData(bool isBuyed, int level)
    {
        rackBuyed = isBuyed;
        rackLevel = level;
    }
}
