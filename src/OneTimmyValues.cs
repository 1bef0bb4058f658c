/*
 * Serializable runtime values for one timmy; Level defaults to 20 here, and the tap controller
 * sets it to 1.
 */
using UnityEngine;
[System.Serializable]
public class OneTimmyValues
{
    public HugeNumber Level = 20;
    public float BoostRatio;

    public HugeNumber PurchaseCost;

    public double NextLevelBoost = 1f;
    public HugeNumber Damage;
    public float Speed = 1f;
}
