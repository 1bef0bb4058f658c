/*
 * Collects registered effectors and folds them into per-type results that other code reads.
 * Initialize sets the instance and seeds defaults from config assets under Resources/Effectors.
 * Effectors then register through AddEffector, and each Tick recomputes the results. Unlock flags
 * become IsActive AND IsUnlocked. Math values restart from 1, then each effector is applied
 * additively or multiplicatively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

public class EffectorsController : MonoBehaviour
{
    private static EffectorsController instance;
    
    public List<EffectorMaths> MathEffectors; // list of current maths effectors to iterate
    public Dictionary<EEffectorMathsType, HugeNumber> MathEffectorValues; // resulted values for each type

    public List<EffectorUnlockable> UnlockStuffEffectors; //list of current unlockable effectors to iterate
    public Dictionary<EEffectorUnlockType, bool> UnlockEffectorByType; //resulted all effectors that unlock specific things

    public static EffectorsController Get()
    {
        return instance;
    }

    void OnDisable()
    {
        // Clearing the static reference makes Get return null until Initialize runs again.
        instance = null;
    }

    public void Initialize()
    {
        instance = this;

        UnlockStuffEffectors = new List<EffectorUnlockable>();
        UnlockEffectorByType = new Dictionary<EEffectorUnlockType, bool>();

        MathEffectors = new List<EffectorMaths>();
        MathEffectorValues = new Dictionary<EEffectorMathsType, HugeNumber>();

        var resources = Resources.LoadAll<OneEffectorTypeConfig_Unlock>("Effectors/");
        resources.ForEach(r =>
            {
                // When several configs share an EffectorType, the first one loaded sets the
                // default and the rest are skipped.
                if (!UnlockEffectorByType.ContainsKey(r.EffectorType))
                {
                    UnlockEffectorByType.Add(r.EffectorType, r.DefaultValue);
                }
            }
        );

        var resources2 = Resources.LoadAll<OneEffectorTypeConfig_Maths>("Effectors/");
        resources2.ForEach(r =>
            {
                if (!MathEffectorValues.ContainsKey(r.EffectorType))
                {
                    // ValueWhenNone is a double cast to HugeNumber, and it only holds until the
                    // first Tick resets values to 1.
                    MathEffectorValues.Add(r.EffectorType, (HugeNumber) r.ValueWhenNone);
                }
            }
        );

        Resources.UnloadUnusedAssets();
    }

    public HugeNumber GetValue(EEffectorMathsType type)
    {
        if (!MathEffectorValues.ContainsKey(type))
        {
            throw new Exception("key not found for Effector Math: " + type);
        }

        return MathEffectorValues[type];
    }
        

    public bool GetIsUnlockedActive(EEffectorUnlockType type)
    {
        // The indexer throws KeyNotFoundException for a type with no loaded config.
        return UnlockEffectorByType[type];
    }
    

    public void AddEffector(EffectorUnlockable effector)
    {
        if (effector.Config == null)
        {
            throw new Exception("Null Config for one Unlock Effector: " + effector.ID);
        }
        
        if (!UnlockStuffEffectors.Contains(effector))
        {
            UnlockStuffEffectors.Add(effector);
        }
    }


    public void AddEffector(EffectorMaths effector)
    {
        if (effector.Config == null)
        {
            throw new Exception("Null Config for one Maths Effector: " + effector.ID);
        }
        
        if (!MathEffectors.Contains(effector))
        {
            MathEffectors.Add(effector);
        }
    }

    void UpdateEffectors()
    {
        foreach (var one in UnlockStuffEffectors)
        {
            // When two effectors share a type, the later one in the list wins, because each
            // overwrites the flag.
            UnlockEffectorByType[one.Type] = one.IsActive && one.IsUnlocked;
        }

        var keys = MathEffectorValues.Keys.ToList();
        foreach (var key in keys)
        {
            // Resetting to 1 first means results come only from the effectors folded in this Tick.
            MathEffectorValues[key] = (HugeNumber) 1d;
        }
        
        foreach (var one in MathEffectors)
        {
            // Order matters when operations mix: two effectors returning 2 give (1+2)*2 = 6 if the
            // additive one comes first, but 1*2+2 = 4 if the multiplicative one does.
            if (one.Config.EffectOperationType == EOperationType.ADDITIVE)
            {
                MathEffectorValues[one.Type] += one.GetValue();
            }
            else
            {
                MathEffectorValues[one.Type] *= one.GetValue();
            }
        }
    }

    public void Tick()
    {
        UpdateEffectors();
    }
}
