/*
 * MonoBehaviour base: subclasses call SetInited when ready, and nothing here resets it.
 */
using UnityEngine;


public abstract class AbstractManager : MonoBehaviour
{
    protected bool isInited;
    public bool IsInited
    {
        get
        {
            return isInited;
        }
    }

    protected void SetInited()
    {
        isInited = true;
    }
}
