/*
 * Holds one bool per breadcrumb type, which signal objects poll to show or hide their markers.
 * Initialize must run first and sets every enum value to false. Tick then ORs in flags computed
 * from prestige, achievements and toy state, and once a second clears all flags so a flag can drop
 * back to false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SignalBreadCrumbsManager : WMonoSingleton<SignalBreadCrumbsManager>
{
	private Dictionary<ESignalBreadCrumb_Type, bool> shouldEnable_ByType;
	private bool inited;
	private float refreshTimer;

	public void Initialize()
	{
		//==Initialize our Dictionary==//
		shouldEnable_ByType = new Dictionary<ESignalBreadCrumb_Type, bool>();
		foreach (ESignalBreadCrumb_Type value in (ESignalBreadCrumb_Type[])Enum.GetValues(typeof(ESignalBreadCrumb_Type)))
		{
			shouldEnable_ByType.Add(value, false);
		}

		inited = true;
	}

	public void Tick()
	{
		// Before Initialize the dictionary is null, so Tick does nothing.
		if (!inited) return;

		refreshTimer += Time.deltaTime;
		if (refreshTimer > 1f)
		{
			refreshTimer = 0;
			RefreshAll();
		}

		// This runs after the possible reset, so conditions that still hold set their flags true
		// again in the same tick.
		CheckAllNotif();
	}

	private void CheckAllNotif()
	{

		bool prestigeAvailable = PrestigeManager.Get().CanPrestige();
		bool shouldShowNotifPrestigeCanvas = prestigeAvailable && StatsContainer.Get().PrestigesDone == 0;
		bool shouldShowNotifAchievements = GameInstance.Get().achievementsManager.GetHasPendingCollect();

		SetValue(ESignalBreadCrumb_Type.PanelPlayer, shouldShowNotifPrestigeCanvas || shouldShowNotifAchievements);

		SetValue(ESignalBreadCrumb_Type.Achievements_OpenButton, shouldShowNotifAchievements);
		SetValue(ESignalBreadCrumb_Type.Prestige_OpenButton, shouldShowNotifPrestigeCanvas && StatsContainer.Get().PrestigesDone == 0);
        SetValue(ESignalBreadCrumb_Type.PanelToys, GameInstance.Get().ToysController.CanDiscover());
    }

	private void RefreshAll()
	{
		foreach (ESignalBreadCrumb_Type value in (ESignalBreadCrumb_Type[])Enum.GetValues(typeof(ESignalBreadCrumb_Type)))
		{
			shouldEnable_ByType[value] = false;
		}
	}

	public bool GetShouldNotif(ESignalBreadCrumb_Type notifType)
	{
		// An unknown type is logged, but the indexer on the next line still throws
		// KeyNotFoundException.
		if (!shouldEnable_ByType.ContainsKey(notifType)) Debug.LogError("[ERROR][BREADNOTIFS] Invalid Type Request: " + notifType);
		return shouldEnable_ByType[notifType];
	}

	/// <summary>
	/// Only ever raises a flag; flags are cleared solely in RefreshAll.
	/// </summary>
	public void SetValue(ESignalBreadCrumb_Type notifType, bool value)
	{
		//==An OR gate==//
		shouldEnable_ByType[notifType] = (shouldEnable_ByType[notifType] || value);
	}
}
