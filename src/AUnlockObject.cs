/*
 * Asset holding one unlock's type, name, icon, description and numeric value, created from the
 * editor menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UnlockObject New", menuName = "Obremex/AUnlockObject", order = 1)]
public class AUnlockObject : ScriptableObject
{
    public EUnlockType Type;
    public string UnlockName;
    public Sprite ImageIcon;
    public string Description;
    public double Value;
}
