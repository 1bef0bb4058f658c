/*
 * Creates five stat rows in OnInit and rewrites them every frame from StatsContainer and
 * TimmiesManager, so the popup shows live values.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpLogic_GameStats : PopUpLogic
{
    [SerializeField] GameStat_Row prefabRow;
    [SerializeField] Transform tRowsContainer;
    List<GameStat_Row> allRows;

    public override void OnInit(Dictionary<string, object> data)
    {
        allRows = new List<GameStat_Row>();

        // The count must cover indices 0 to 4 used in Update; fewer rows would throw there.
        for (int i = 0; i < 5; i++)
        {
            allRows.Add(Instantiate(prefabRow, tRowsContainer));
        }
    }

    /// <summary>
    /// allRows exists before the first Update because APopUp.Show calls OnInit in the same frame
    /// the popup is instantiated.
    /// </summary>
    private void Update()
    {
        allRows[0].SetValue("Max Stage: ", StatsContainer.Get().MaxLevelReached.ToString());
        allRows[1].SetValue("Clowns Helped: ", StatsContainer.Get().ClownsKilled.ToString("F0"));
        allRows[2].SetValue("Bosses Helped: ", StatsContainer.Get().BossClownsKilled.ToString("F0"));
        allRows[3].SetValue("Prestiges Done: ", StatsContainer.Get().PrestigesDone.ToString("F0"));

        allRows[4].SetValue("Artists Sugar/Second: ", TimmiesManager.Get().DmgPerSecond.ToString(2));
    }

}
