using UnityEngine;

public class PlayerCharacteristics : MonoBehaviour
{
    public static PlayerCharacteristics instance;

    [SerializeField] private int maxBoxPortability = 5;
    public int MaxBoxPortability { get => maxBoxPortability; }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }
}
