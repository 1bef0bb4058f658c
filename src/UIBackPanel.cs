/*
 * Singleton that exposes its inspector-assigned list of audience skill slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBackPanel : WMonoSingleton<UIBackPanel>
{
	[SerializeField] private List<UISlotAudienceSkill> visualSkillSlots;

	public List<UISlotAudienceSkill> VisualSkillSlots => visualSkillSlots;
}
