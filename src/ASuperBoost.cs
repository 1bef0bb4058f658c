/*
 * A super boost asset holds its cost, display data and base duration, and counts its remaining
 * time down; it is active while that time is above zero. Initialize hands the boost to its logic
 * asset and must come before Tick, because the logic builds its effectors there. Each Tick lowers
 * the time and then lets the logic read the new state.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ASuperBoost New", menuName = "Obremex/ASuperBoost", order = 1)]
public class ASuperBoost : ScriptableObject, ISaveableNonRoot
{
    [SerializeField]    private string id;
    [SerializeField]    private double diamondsCost;
    [SerializeField]    private ASuperBoostLogic superBoostLogic;
    [SerializeField]    private string boostName;
    [SerializeField]    private string boostDescription;
    [SerializeField]    private Sprite iconSprite;
    [SerializeField]    private float baseDuration;

    private double activationTime;
    private double remainingTime;

    public string ID => id;
    public double DiamonsCost => diamondsCost;
    public string BoostName => boostName;
    public string BoostDescription => boostDescription;
    public Sprite IconSprite => iconSprite;

    public double GetTotalDurationTime()
    {
        return baseDuration;
    }

    public double GetRemainingTime()
    {
        return remainingTime;
    }

    public bool GetIsActive()
    {
        return remainingTime > 0;
    }

    public void Initialize()
    {
        superBoostLogic.MySuperBoost = this;
        superBoostLogic.Initialize();
    }

    public void Activate()
    {
        remainingTime = baseDuration;
    }

    public void Tick(float deltaTime)
    {
        remainingTime -= deltaTime;
        if (remainingTime < 0) remainingTime = 0;
        superBoostLogic.Tick();
    }

    public object GetSaveObject()
    {
        return new ASuperBoostSaveObject()
        {
            ID = id,
            Time = remainingTime.ToString()
        };
    }

    public void LoadFromSavableObject(SavableObject savedObject)
    {
        ASuperBoostSaveObject savedObj = (object)savedObject as ASuperBoostSaveObject;
        // The time spent away is subtracted: a saved "120" with 50 seconds away gives 70. A
        // negative result reads as inactive, and the next Tick clamps it to 0.
        remainingTime = double.Parse(savedObj.Time) - BootGame.TimeSinceLastExit;
    }
}

/// <summary>
/// Per-boost behavior, linked to its boost at runtime by ASuperBoost.Initialize.
/// </summary>
public abstract class ASuperBoostLogic : ScriptableObject
{
    public string ID;
    [System.NonSerialized]      public ASuperBoost MySuperBoost;

    public abstract void Initialize();
    public abstract void Tick();
}
