using UnityEngine;

/// <summary>
/// Hidden until the market score reaches its threshold.
/// </summary>
public class MarketDecoration : MonoBehaviour
{
    [SerializeField] private int neededScoreToUnlock;
    private Sprite unlockedSprite;

    private void Start()
    {
        unlockedSprite = GetComponent<SpriteRenderer>().sprite;
        GetComponent<SpriteRenderer>().sprite = null;
    }

    public void CheckUnlock(int score)
    {
        if (score >= neededScoreToUnlock)
        {
            GetComponent<SpriteRenderer>().sprite = unlockedSprite;
        }
    }
}
