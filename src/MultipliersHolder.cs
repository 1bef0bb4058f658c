/*
 * ScriptableObject asset holding three doubles: the food, money and prestige crystal multipliers.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MultipliersHolder", menuName = "Obremex/DataHolders/MultipliersHolder", order = 1)]
public class MultipliersHolder : ScriptableObject
{
    public double Food;
    public double Money;
    public double PrestigeCrystal;
}
