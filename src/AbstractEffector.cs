/*
 * Serializable base for effectors with an active flag and ID; subclasses override GetString to
 * produce display text.
 */
using System;

using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public abstract class AbstractEffector
{
    public bool IsActive;
    public string ID;
    
    public virtual string GetString(int roundDecimals = 2)
    {
        throw new Exception("not implemented");
    }
}
