/*
 * Asset grouping the list of world configs with the sprite for the golden special clown.
 */
using System.Collections.Generic;

using UnityEngine;

[CreateAssetMenu(fileName = "AllWorldsConfig New", menuName = "Obremex/All Worlds Config", order = 1)]
public class AllWorldsConfig : ScriptableObject
{
	public Sprite specialClown_GoldenClown;

	public List<AWorldConfig> AllConfig;

}
