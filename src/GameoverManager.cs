using UnityEngine;

public class GameoverManager : MonoBehaviour
{
    public static GameoverManager instance;

    [SerializeField] private GameObject gameoverPanel;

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

    public void Gameover()
    {
        gameoverPanel.SetActive(true);
    }
}
