/*
 * A maths effector holds a HugeNumber value of one configured effector type and registers itself
 * with EffectorsController when constructed. GetValue gives the stored value while the effector is
 * active, and the config's ValueWhenNone otherwise. GetString formats the config description
 * around the value.
 */
using System;

using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;


[Serializable]
public class EffectorMaths : AbstractEffector{
    
    
    [SerializeField]
    private OneEffectorTypeConfig_Maths config = null;
    public OneEffectorTypeConfig_Maths Config => config;
    public EffectorMaths(OneEffectorTypeConfig_Maths theConfig, string id, HugeNumber theValue)
    {
        ID = id;
        config = theConfig;
        value = theValue;
        IsActive = true;
        // Registration happens inside the constructor, so every new instance is live in the
        // controller right away.
        EffectorsController.Get().AddEffector(this);
    }
    
    public EEffectorMathsType Type=> config.EffectorType;
    
    private HugeNumber value;

    public HugeNumber GetValue()
    {
        if (!IsActive)
        {
            // An inactive effector reports the config's neutral value, not its stored one.
            return config.ValueWhenNone;
        }

        return value;
    }
    
    /// <summary>
    /// A two-decimal string of the value. Only SetValue updates it; the constructor does not.
    /// </summary>
    public string STValue;//serialize

    public void SetValue(HugeNumber theValue)
    {
        value = theValue;
        STValue = value.ToString(2);
    }

    /// <summary>
    /// Every '#' in the description is replaced with the stored value at the given decimals. This
    /// uses the stored value even while the effector is inactive.
    /// </summary>
    public override string GetString(int roundDecimals = 2)
    {
        if (config.Description.IndexOf('#') == -1)
        {
            return config.Description;
        }
        
        return config.Description.Replace("#", value.ToString(roundDecimals));
    }

    public enum EApplyTo
    {
        BASE_VALUE,
        TOTAL_VALUE,
    }

    public enum EOperation
    {
        ADDITIVE,
        MULTIPLICATIVE,
    }
}
