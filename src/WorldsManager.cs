/*
 * Picks the world to show from the stage manager's world number and tracks how many times each
 * configured world has been started. Both world completion and game load call OnWorldFinished. It
 * loads that world's config, counts the start and sets the background and the optional door
 * sprites. The per-world counts are saved as two parallel lists.
 */
using SRF;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Manages the current world
/// </summary>
public class WorldsManager : WMonoSingleton<WorldsManager>, ISaveableRoot
{
    [SerializeField]
    private StagesManager stagesManager;

    [SerializeField]
    private AllWorldsConfig configWorlds;

    [SerializeField]
    private SpriteRenderer spriteRendererBackground;

    [SerializeField]
    private SpriteRenderer spriteRendererDoor;

    private AWorldConfig currentWorldConfig;



    private System.Collections.Generic.Dictionary<string, int> timesAWorldIsStarted;

    public AllWorldsConfig Settings { get { return configWorlds; } }


    public void Initialize(StagesManager stagesManager)
    {
        this.stagesManager = stagesManager;

        GameEvents.OnWorldFinished.AddListener(OnWorldFinished);
        GameEvents.GameLoaded.AddListener(OnWorldFinished);

        timesAWorldIsStarted = new System.Collections.Generic.Dictionary<string, int>();
        // Every configured world starts with a count of zero, so indexing by ID in OnWorldFinished
        // finds an entry.
        for (int i = 0; i < configWorlds.AllConfig.Count; i++)
        {
            timesAWorldIsStarted.Add(configWorlds.AllConfig[i].ID, 0);
        }
    }

    public bool IsThisWorldNew()
    {
        // True only on the first start of the current world; OnWorldFinished must have set the
        // current world first.
        return timesAWorldIsStarted[currentWorldConfig.ID] == 1;
    }


    private void OnWorldFinished()
    {
        //wrap the world number around the available configurations
        int worldNumber = (stagesManager.GetWorldNumber() - 1) % configWorlds.AllConfig.Count;
        // Treats world numbers as starting at 1; for example, world 5 with 3 configs uses index 1.
        currentWorldConfig = configWorlds.AllConfig[worldNumber];
        currentWorldConfig.LoadWorld();

        timesAWorldIsStarted[currentWorldConfig.ID]++;

        AtlasCacher.SetSpriteToSpriteRenderer(spriteRendererBackground, configWorlds.AllConfig[worldNumber].imageWorldBackground.name);

        if (currentWorldConfig.UseDoor)
        {
            spriteRendererDoor.gameObject.SetActive(true);
            AtlasCacher.SetSpriteToSpriteRenderer(spriteRendererDoor, configWorlds.AllConfig[worldNumber].ImageWorldDoor.name);
        }
        else
            spriteRendererDoor.gameObject.SetActive(false);
    }



    public Sprite GetRandomClownCurrentWorld()
    {
        return currentWorldConfig.ClownSprites.Random();
    }



    public object GetSaveObject()
    {
        WorldsManagerSaveObject saveObj = new WorldsManagerSaveObject();
        saveObj.IDs = new System.Collections.Generic.List<string>();
        saveObj.Qtys = new System.Collections.Generic.List<int>();

        foreach (var kvp in timesAWorldIsStarted)
        {
            saveObj.IDs.Add(kvp.Key);
            saveObj.Qtys.Add(kvp.Value);
        }

        return saveObj;
    }

    public void LoadFromJSONString(string saveString)
    {
        if (string.IsNullOrEmpty(saveString)) return;

        WorldsManagerSaveObject loadedObject = JsonUtility.FromJson<WorldsManagerSaveObject>(saveString);
        // IDs and Qtys are paired by position, so their order must match the order in which
        // GetSaveObject writes them.
        int index = 0;
        loadedObject.IDs.ForEach(wID =>
        {
            // Saved IDs missing from the current config are added rather than dropped.
            if (!timesAWorldIsStarted.ContainsKey(wID)) timesAWorldIsStarted.Add(wID, 0);
            timesAWorldIsStarted[wID] = loadedObject.Qtys[index];
            index++;
        });
    }
}
