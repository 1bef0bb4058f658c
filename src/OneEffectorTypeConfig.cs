/*
 * Effector configuration assets, created from the editor menu and loaded from Resources by
 * EffectorsController. Maths configs give the type, how the effect combines (multiplicative unless
 * changed) and a starting value. Unlock configs give the type and its default flag.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public abstract class OneEffectorTypeConfig : ScriptableObject
{
    public string ID;
    public string Description;
}

[CreateAssetMenu(
    fileName = "AEffector Maths Config New", menuName = "Obremex/Effectors/EffectorMath Config", order = 1)]
public class OneEffectorTypeConfig_Maths : OneEffectorTypeConfig
{
    public EEffectorMathsType EffectorType;
    public EOperationType IncrementOperationType;
    public EOperationType EffectOperationType = EOperationType.MULTIPLICATIVE;

    public double ValueWhenNone = 1;
}

[CreateAssetMenu(
    fileName = "AEffector Unlock Config New", menuName = "Obremex/Effectors/EffectorUnlock Config", order = 2)]
public class OneEffectorTypeConfig_Unlock : OneEffectorTypeConfig
{
    public EEffectorUnlockType EffectorType;
    public bool DefaultValue;
}
