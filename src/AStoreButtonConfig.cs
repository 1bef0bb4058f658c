/*
 * Serializable data for one store button: the action, the shown text, price and icon, the amount
 * granted, and the product IDs used to buy it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AStoreButtonConfig
{
    public EStoreAction ActionType;
    public string Description;
    public double ValueToGive;
    public float Price;
    public Texture2D Icon;
    public string productId_Android;
    public string productId_iOS;

    public string GetPlatform_PurchaseID()
    {
        string purchaseId = productId_Android;
        return purchaseId;
    }
}
