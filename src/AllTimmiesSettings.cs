/*
 * Editor asset holding the tap host Timmy's settings and the list of all Timmy settings, shown 50
 * per page in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "AllTimmySettings_New", menuName = "Obremex/All Timmy Settings Settings", order = 1)]

public class AllTimmiesSettings : ScriptableObject
{
	public OneTimmySettings TimmyTapHostSettings;
	[ListDrawerSettings(NumberOfItemsPerPage = 50)] public List<OneTimmySettings> AllTimmySettingses;
}
