using UnityEngine;

/// <summary>
/// Keeps each ISaveableRoot as JsonUtility JSON in PlayerPrefs under "save_" + its class name. A
/// root with nothing stored (first start) has its fresh state saved first and is then loaded like
/// any other, since some roots finish setting up in their load.
/// </summary>
public class SaveGameLocal : ASaveGame
{
    private const string KEY_PREFIX = "save_";

    private readonly GameInstance game;
    private bool isLoading;

    public SaveGameLocal(GameInstance game)
    {
        this.game = game;
    }

    /// <summary>
    /// The roots, in the order they save and load.
    /// </summary>
    private ISaveableRoot[] GetRoots()
    {
        return new ISaveableRoot[]
        {
            PlayerFinances.Get(), game.ManagerTimmies, game.ManagerStages, WorldsManager.Get(), game.ToysController,
            AudienceManager.Get(), game.achievementsManager, SuperBoostsManager.Get(), StatsContainer.Get()
        };
    }

    public override void Load()
    {
        isLoading = true;
        foreach (var root in GetRoots())
        {
            string key = KEY_PREFIX + root.GetType().Name;
            if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetString(key, JsonUtility.ToJson(root.GetSaveObject()));
            root.LoadFromJSONString(PlayerPrefs.GetString(key));
        }
        PlayerPrefs.Save();
        isLoading = false;
    }

    public override void Save()
    {
        foreach (var root in GetRoots())
        {
            PlayerPrefs.SetString(KEY_PREFIX + root.GetType().Name, JsonUtility.ToJson(root.GetSaveObject()));
        }
        PlayerPrefs.Save();
    }

    public override bool IsLoading()
    {
        return isLoading;
    }
}
