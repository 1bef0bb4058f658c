/*
 * Runs the Timmies list panel. On first enable it waits for the game instance and for the timmies
 * manager to finish, then creates a row for the tap host actor. After that it adds one row per
 * non-null auto-launch actor, and once built it ticks every row each frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SubPanel_Timmies : MonoBehaviour
{
    public OneTimmy_Row PrefabOneTimmyRow;
    public Transform content_Container;

    private TimmiesManager managerTimmies;
    private List<OneTimmy_Row> rows;
    private bool inited = false;

    private void OnEnable()
    {
        if (inited) return;
        else
        {
            inited = false;
            StartCoroutine(Initialize());
        }
    }

    private IEnumerator Initialize()
    {
        // The two waits run in order, because ManagerTimmies can only be read after the instance
        // exists.
        yield return new WaitUntil(() => GameInstance.Get() != null);
        managerTimmies = GameInstance.Get().ManagerTimmies;

        yield return new WaitUntil(() => managerTimmies.IsInited);

        rows = new List<OneTimmy_Row>();

        //==HOST TIMMY ROW==//
        OneTimmy_Row newRow_HostActor = Instantiate(PrefabOneTimmyRow, content_Container);
        newRow_HostActor.InitWithActor(managerTimmies.TapHostTimmyActor, managerTimmies, PlayerFinances.Get());
        rows.Add(newRow_HostActor);

        //==AUTOLAUNCHER TIMMIES==//
        foreach (OneTimmyActor autoLaunchActor in managerTimmies.LaunchTimmyActorsBySettings.Values.ToList())
        {
            if (autoLaunchActor == null) continue;
            OneTimmy_Row newRow_AutoLaunchActor = Instantiate(PrefabOneTimmyRow, content_Container);
            newRow_AutoLaunchActor.InitWithActor(autoLaunchActor, managerTimmies, PlayerFinances.Get());
            rows.Add(newRow_AutoLaunchActor);
        }

        inited = true;
    }

    private void Update()
    {
        // Does nothing until Initialize has built all rows.
        if (!inited) return;

        foreach (OneTimmy_Row row in rows)
        {
            row.Tick();
        }
    }
}
