/*
 * ScriptableObject listing base costs as strings, one per position, shown fifty items per
 * inspector page.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "TimmyBaseCosts Data", menuName = "Obremex/DataHolders/BaseAndPow Timmy Base Costs", order = 1)]
public class TimmiesCostByPosition : ScriptableObject
{
    [ListDrawerSettings(NumberOfItemsPerPage = 50)]
    public List<string> BaseCost_PerPosition;
}
