/*
 * Holds a paged list of money boosts, each a serialized level and boost value exposed read-only as
 * Level and Boost.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;
public class TimmyBoostSettings
{
    [ListDrawerSettings(NumberOfItemsPerPage = 50)]
    public List<ABoostSetting> MoneyBoosts;
}

[System.Serializable]
public class ABoostSetting
{
    [SerializeField]private int L;
    [SerializeField]private double B;

    public int Level => L;
    public double Boost => B;
}
