/*
 * Effector that switches one unlock type on or off. The constructor registers it with
 * EffectorsController, whose Tick derives the type's flag from IsActive and IsUnlocked.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class EffectorUnlockable : AbstractEffector
{
    [SerializeField]
    private OneEffectorTypeConfig_Unlock config;
    
    public bool IsUnlocked;
    public OneEffectorTypeConfig_Unlock Config
    {
        get {
            return config;
        }
    }

    public EEffectorUnlockType Type
    {
        get {
            return config.EffectorType;
        }
    }
    
    public EffectorUnlockable(OneEffectorTypeConfig_Unlock theConfig, string id, bool isUnlocked)
    {
        ID = id;
        config = theConfig;
        IsUnlocked = isUnlocked;
        IsActive = true;
        
        // Requires EffectorsController.Initialize to have run, because Get returns null until
        // then.
        EffectorsController.Get().AddEffector(this);
    }
    
    public void SetUnlocked(bool isUnlocked)
    {
        IsUnlocked = isUnlocked;
    }

    /// <summary>
    /// An unlock effector has no value to display, so its text is empty.
    /// </summary>
    public override string GetString(int roundDecimals = 2)
    {
        return "";
    }
}
