/// <summary>
/// Restores its part of a saved game; loaders run in ascending GetInitPlace().
/// </summary>
public interface IDataLoad
{
    void Load(GameData gameData);
    int GetInitPlace();
}
