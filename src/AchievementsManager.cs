/*
 * Loads achievement definitions from a JSON resource and keeps them in two lookups, one by ID and
 * one by type. It then drives them from the physics loop. Current stat values are pushed in on
 * every step, while goal checks and the pending-collection flag are refreshed about every 1.5
 * seconds. Initialize must run before FixedUpdate or the save and load methods, since all of them
 * use the dictionaries it builds. Both dictionaries hold the same OneAchievement objects, so a
 * change made through one is seen through the other.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsManager : MonoBehaviour, ISaveableRoot
{
    public Dictionary<string, OneAchievement> AllAchievementsByID;

    /// <summary>
    /// Each type maps to exactly one achievement; Initialize throws on a second achievement with
    /// the same type.
    /// </summary>
    private Dictionary<EAchievementType, OneAchievement> achievementsByType;

    private bool hasCollectionsPending;

    public bool GetHasPendingCollect()
    {
        return hasCollectionsPending;
    }

    private float timerCheck = 0f;
    
    public void Initialize()
    {
        AllAchievementsByID = new Dictionary<string, OneAchievement>();
        
        // The JSON text is passed through ToolBox.CleanJson before parsing, and the resource must
        // exist or reading .text throws.
        var data = JsonUtility.FromJson<AchievementsData> (ToolBox.CleanJson(Resources.Load<TextAsset>("Data/achievements").text));

        achievementsByType = new Dictionary<EAchievementType, OneAchievement>();
        
        foreach (var achievement in data.achievements)
        {
            var toAdd = new OneAchievement(achievement);
            
            // Dictionary.Add throws ArgumentException on a duplicate ID or type in the data, which
            // stops Initialize partway.
            AllAchievementsByID.Add(toAdd.Data.ID, toAdd);
            
            achievementsByType.Add(toAdd.Data.AchievementType, toAdd);
            
        }
    }

    private void FixedUpdate()
    {
        if (GameInstance.IsInitialized() == false)
            return;

        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step length, so this
        // accumulates physics time.
        timerCheck += Time.deltaTime;
        
        // Values are pushed on every step regardless of the timer. Each lookup throws
        // KeyNotFoundException if the data has no achievement of that type.
        achievementsByType[EAchievementType.PeopleAudienceGet].RegistrerValue(AudienceManager.Get().TotalDiscovered);
        achievementsByType[EAchievementType.LevelReached].RegistrerValue(StagesManager.Get().MaxStage);
        achievementsByType[EAchievementType.PrestigesDone].RegistrerValue(StatsContainer.Get().PrestigesDone);
        achievementsByType[EAchievementType.TotalPrestigeCoins].RegistrerValue(PlayerFinances.Get().PrestigeCoins.ToDouble());
        achievementsByType[EAchievementType.DambosClicked].RegistrerValue(StatsContainer.Get().DambosTapped);
        achievementsByType[EAchievementType.Taps].RegistrerValue(StatsContainer.Get().TapsDone);
        achievementsByType[EAchievementType.ClownsKilled].RegistrerValue(StatsContainer.Get().ClownsKilled);
        achievementsByType[EAchievementType.BossClownsKilled].RegistrerValue(StatsContainer.Get().BossClownsKilled);

        // Checks run only once 1.5 seconds have built up; the steps before that only update
        // values.
        if (timerCheck < 1.5f)
            return;
        
        timerCheck = 0f;
        
        foreach (var kvp in AllAchievementsByID)
        {
            kvp.Value.Check();
        }         

        // The flag is reset, then ORed over every achievement, so it ends true if any one has a
        // reward waiting.
        hasCollectionsPending = false;       
        foreach (var kvp in achievementsByType)
        {
            hasCollectionsPending |= kvp.Value.CanCollect();
        }
    }

    private void Handler_OnClownKilled(bool isboss, bool issuperboss)
    {
        
    }

    public object GetSaveObject()
    {
        var obj = new AchievementsManagerSaveObject();

        obj.Achievements = new List<OneAchievementSaveObject>();
        
        foreach (var kvp in AllAchievementsByID)
        {
            OneAchievement ach = kvp.Value;
            
            obj.Achievements.Add((ach.GetSaveObject() as OneAchievementSaveObject));
        }

        return obj;
    }

    public void LoadFromJSONString(string saveString)
    {
        var save = JsonUtility.FromJson<AchievementsManagerSaveObject>(saveString);

        foreach (var skin in save.Achievements)
        {
            // Saved entries are matched by ID, and an ID missing from the current data throws
            // KeyNotFoundException. Achievements absent from the save keep their freshly built
            // state.
            AllAchievementsByID[skin.I].LoadFromSavableObject(skin);
        }
    }
}
