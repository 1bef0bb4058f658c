/*
 * Builds the achievements list once. The first OnEnable instantiates one row per entry of the
 * manager's AllAchievementsByID under contentT and hands each row its achievement. Later enables
 * reuse those rows, and OnInit only logs that the popup opened.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpAchievements : PopUpLogic {

    AchievementsManager achievementsManager;
    bool initialized = false;

    [SerializeField] Transform contentT;
    [SerializeField] OneAchievementRow prefabRow;
    List<OneAchievementRow> allRows;


    // Use this for initialization
    void OnEnable()
    {
        // The flag keeps a re-enable from adding a second set of rows.
        if(!initialized)
        {
            Initialize();
        }
    }

    private void Initialize()
    {
        achievementsManager = GameInstance.Get().achievementsManager;
        allRows = new List<OneAchievementRow>();

        foreach (var row in achievementsManager.AllAchievementsByID)
        {
            OneAchievementRow newRow = Instantiate<OneAchievementRow>(prefabRow, contentT);
            newRow.Init(row.Value);
            allRows.Add(newRow);
        }

        initialized = true;
    }

    void OnDisable()
    {
    }

    public override void OnInit(Dictionary<string, object> data)
    {
        AnalyticsManager.Get().LogEvent(EAnalyticsEvent.OPEN_POPUP_ACHIEVEMENTS);
    }

    void OnPrestigeClick()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
