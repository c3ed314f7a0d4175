/// <summary>
/// An object whose state is saved under its id.
/// </summary>
public interface ISaveStateObject
{
    int id { get; }
    bool save { get; }
    bool InitializateOnPlay { get; }
    string GetState();
    void LoadState(int ID = -1);
    string GetPrefabName();
}
