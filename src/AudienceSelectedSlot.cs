/*
 * One skill slot. It holds the selected person, runs a timed skill of BASE_ACTIVE_DURATION
 * seconds, and tells the person whether that skill is on. It also tracks eta, the time the slot
 * has been unlocked since the last activation, which is reported to analytics on activation.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class AudienceSelectedSlot
{
	public AAudiencePerson SelectedPerson;
	public int index;
	public float TotalActiveTime, RemainingActiveTime, RemainingActiveTimeRatio;
	public HugeNumber SlotMultiplier;
	public UISlotAudienceSkill skillSlot;
	public int UnlockLevel;
	private float eta;

	public void ActivateSkill()
	{
		if (IsSkillActivated()) return; //Si es pulsación larga, que no se reactive mientras dure
		if (SelectedPerson == null) return; //nadie para mostrar

		TotalActiveTime = AllGameSettings.Get()._AUDIENCE_.BASE_ACTIVE_DURATION;
		RemainingActiveTime = TotalActiveTime;
		
		var analyticsData = new Dictionary<string, object>
		{
			{"SLOT", index},
			{"PERSON", SelectedPerson.Settings.Name},
			{"ETA", eta}
		};
		AnalyticsManager.Get().LogEvent("SKILL_ACTIVATED", analyticsData);
		// The next reported ETA counts from this activation.
		eta = 0;
	}
	
	public bool IsSkillActivated()
	{
		return RemainingActiveTime > 0;
	}
	
	public bool IsLocked;
	
	public void Tick()
	{
		// The slot is locked while the max stage is below UnlockLevel; eta does not grow while
		// locked.
		IsLocked = StagesManager.Get().MaxStage<UnlockLevel;
		if (IsLocked)
		{
			eta = 0;
		}
		else
		{
			eta += Time.deltaTime;
		}

		skillSlot.Tick();

		RemainingActiveTimeRatio = 0;
		// Makes AAudiencePerson.Tick switch between its active and passive effectors.
		if(SelectedPerson!=null)SelectedPerson.IsSkillActivated = IsSkillActivated();
		
		if (!IsSkillActivated()) return;
		// The ratio is taken before the decrement and stays 0 when inactive; for example, 4 of 10
		// seconds left gives 0.4.
		RemainingActiveTimeRatio = RemainingActiveTime / TotalActiveTime;
		RemainingActiveTime -= Time.deltaTime;
	}
	
}
