/// <summary>
/// A top-level part of the save: ASaveGame keeps its save object as JSON and gives the JSON back
/// on load.
/// </summary>
public interface ISaveableRoot
{
    object GetSaveObject();
    void LoadFromJSONString(string saveString);
}

/// <summary>
/// A part saved inside a root's record; the root hands its record back on load.
/// </summary>
public interface ISaveableNonRoot
{
    object GetSaveObject();
    void LoadFromSavableObject(SavableObject savedObject);
}

/// <summary>
/// Something a prestige puts back to its starting state.
/// </summary>
public interface IPrestigeResteable
{
    void ResetForPrestige();
}

/// <summary>
/// Base of the saved records; JsonUtility writes their public fields.
/// </summary>
[System.Serializable]
public class SavableObject
{
}
