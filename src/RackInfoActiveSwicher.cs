/*
 * Singleton owner of the info panel that records which object last filled it. DeleteInfoObject
 * acts only for that object. It hides the panel unless another object's CheckInterractable
 * re-selects itself during UpdateCanInterractingObjects.
 */
using UnityEngine;

public class RackInfoActiveSwicher : MonoBehaviour
{
    [SerializeField] private GameObject PanelObject;
    [SerializeField] private PlayerInterract playerInterract;

    public GameObject SelectedInfoObject;
    public static RackInfoActiveSwicher instance;

    private void Start()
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


    public void SetInfoObject(GameObject Object)
    {
        SelectedInfoObject = Object;
        PanelObject.SetActive(true);
    }
    public void DeleteInfoObject(GameObject Object)
    {
        if (Object == SelectedInfoObject)
        {
            SelectedInfoObject = null;
            playerInterract.UpdateCanInterractingObjects();
            // Re-read after the update, which may have set a new selected object.
            if (SelectedInfoObject == null)
            {
                PanelObject.SetActive(false);
            }
        }
    }
}
