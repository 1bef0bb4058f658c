/*
 * ScriptableObject asset holding a timmy's static data: order, IDs, display text, avatar,
 * controller asset, and purchase cost, damage and speed kept as strings.
 */
using GameSparks.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
[CreateAssetMenu(fileName = "OneTimmySettingsNew", menuName = "Obremex/OneTimmy Settings", order = 1)]
public class OneTimmySettings : ScriptableObject
{
    public int orderId;
    public string IDName;
    public string Name;
    public string PurchaseCost;
    public string Damage;
    public string Speed;
    public double PositionIndex;
    public Texture2D AvatarImage;
    public OneTimmyController ControllerType;
    public string StoryDescription;
}
