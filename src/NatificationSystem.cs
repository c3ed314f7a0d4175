using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows one notification at a time for showTime seconds; a newer one replaces it.
/// </summary>
public class NatificationSystem : MonoBehaviour
{
    public static NatificationSystem instance;

    [SerializeField] private TextMeshProUGUI natificationText;
    [SerializeField] private float showTime = 3f;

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

    public void CreateNatification(Natification natification)
    {
        StopAllCoroutines();
        StartCoroutine(ShowNatification(natification));
    }

    private IEnumerator ShowNatification(Natification natification)
    {
        natificationText.text = natification.NatificationText;
        natificationText.gameObject.SetActive(true);
        yield return new WaitForSeconds(showTime);
        natificationText.gameObject.SetActive(false);
    }
}
