/*
 * Unity asset, created from the editor menu, holding a list of diamond button configs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "StoreConfig New", menuName = "Wolfy/Store Config", order = 1)]
public class StoreConfig : ScriptableObject
{
    public List<AStoreButtonConfig> DiamondButtonConfigs;
}
