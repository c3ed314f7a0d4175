/*
 * Base component for objects with saved state. It keeps its ID unique among ISaveStateObject
 * components, and LoadState calls the overridable OnLoadState only when the save holds an entry
 * for that ID.
 */
using System.Linq;
using UnityEngine;
using YG;

public class StateObject : MonoBehaviour, ISaveStateObject
{
    public bool SaveState = true;
    public int ID;
    public int id { get { return ID; } }
    public bool save { get { return SaveState; } }

    public bool initOnPlay;
    public bool InitializateOnPlay { get { return initOnPlay; } }

    protected virtual void Start()
    {
        CheckIDIdentity();
    }

    public virtual string GetState()
    {
        return string.Empty;
    }

    public void LoadState(int ID = -1)
    {
        if (Singleton<Save>.Instance.GetGameData() == null)
        {
            return;
        }

        if (Singleton<Save>.Instance.GetGameData().objectsData == null)
        {
            return;
        }

        // The lookup uses this object's own id, not the ID argument; the argument is only passed
        // on to OnLoadState.
        if (!Singleton<Save>.Instance.GetGameData().objectsData.GetStateByID.ContainsKey(id))
        {
            return;
        }

        try
        {
            OnLoadState(ID);
        }
        catch (System.Exception ex)
        {
            Debug.LogError($"Ошибка при загрузке состояния объекта {name}: {ex}");
        }
    }

    public virtual void OnLoadState(int ID)
    {

    }

    private void OnValidate()
    {
        CheckIDIdentity();
    }

    public void CheckIDIdentity()
    {
        var allObjects = FindObjectsOfType<MonoBehaviour>(true).OfType<ISaveStateObject>().ToArray();
        foreach (var obj in allObjects)
        {
            if (obj.id == this.id && !ReferenceEquals(this, obj))
            {
                // A clash raises ID by one and reruns the check through OnValidate, so the ID
                // climbs until it is unique. For example, a taken 3 becomes 4, then 5 if 4 is also
                // taken.
                this.ID = this.ID + 1;
                OnValidate();
            }
        }
    }

    public virtual void Init()
    {

    }

    public string GetPrefabName()
    {
        // Removes the "(Clone)" suffix that Unity adds to instantiated objects.
        return gameObject.name.Replace("(Clone)", "");
    }
}
