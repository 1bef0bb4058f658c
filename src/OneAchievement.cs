/*
 * Tracks one achievement's progress against its ordered list of goals. A current value is pushed
 * in, and Check counts how many goals it meets and how many of those are still uncollected.
 * Collecting pays out the diamonds for the next goal in order. Only the value and the collection
 * count are saved; everything else is rebuilt by Check on load.
 */
using UnityEngine;

[System.Serializable]
public class OneAchievement : ISaveableNonRoot
{
    private OneAchievementData myData;

    public OneAchievementData Data => myData;

    public OneAchievement(OneAchievementData data)
    {
        myData = data;
        // myData is a struct, so Initialize acts on this copy, which then holds the parsed type
        // and goals.
        myData.Initialize();
    }

    private HugeNumber currentValue = new HugeNumber();
    private short stepsDone = 0;
    private short collectionsDone = 0;
    private HugeNumber previousGoal = new HugeNumber();

    private float completionRatio;

    public float CompletionRatio => completionRatio;

    public short StepsDone => stepsDone;

    private int collectionsPending;

    public HugeNumber CurrentValue => currentValue;
    public short CollectionsDone => collectionsDone;

    public double CurrentDiamondsReward;
    
    public HugeNumber CurrentGoal
    {
        get
        {
            if (Completed)
                return  (HugeNumber)(-1);
            
            // The next goal is the one after the collected ones, because rewards are collected
            // strictly in order.
            return myData.Goals[collectionsDone];
        }
    }

    /// <summary>
    /// Completed once every goal's reward is collected.
    /// </summary>
    public bool Completed => collectionsDone >= myData.Goals.Count;

    public bool CanCollect()
    {
        return collectionsPending > 0;
    }

    public void RegistrerValue(double value)
    {
        currentValue = (HugeNumber)value;
    }


    public void Check()
    {
        // The count restarts from zero on each call and stops at the first unmet goal, so goals
        // must be ascending for it to be meaningful.
        stepsDone = 0;
        
        for (int i = 0; i < myData.Goals.Count; i++)
        {
            if (!currentValue.BiggerOrEqualsThan(myData.Goals[i]))
                break;
                
            stepsDone++;
        }

        // For example, a value meeting 3 goals with 1 already collected gives 2 pending.
        collectionsPending = stepsDone - collectionsDone;

        // calculate completionRatio;

        if (collectionsDone == 0)
            previousGoal.SetZero();
        else
            previousGoal.CopyFrom(myData.Goals[collectionsDone - 1]);
        // Measures progress from the last collected goal toward the next. For example, with goals
        // 10 and 50, one collected and a value of 30, the result is (30-10)/(50-10) = 0.5.
        completionRatio = (float)((currentValue - previousGoal) / (CurrentGoal - previousGoal)).ToDouble();
    }

    public void OnCollectReward(Vector3 diamondsSpawnPos)
    {
        // Diamonds is indexed in parallel with Goals. Nothing here checks CanCollect, so callers
        // must.
        double diamondsReward = myData.Diamonds[collectionsDone];
        collectionsDone++;
        
        // Add Diamonds
        PlayerFinances.Get().AddDiamonds(diamondsReward);
        WMonoSingleton<CanvasCurrencyTop>.Get().ShowDiamonds(diamondsReward, diamondsSpawnPos);
    }

    public object GetSaveObject()
    {
        OneAchievementSaveObject obj = new OneAchievementSaveObject();

        obj.I = myData.ID;
        obj.V = currentValue.ToSaveString();
        obj.D = collectionsDone;

        return obj;
    }

    public void Tick()
    {
        CurrentDiamondsReward = Completed ? 0 : myData.Diamonds[collectionsDone];
    }

    public void LoadFromSavableObject(SavableObject savedObject)
    {
        OneAchievementSaveObject save = (OneAchievementSaveObject)(object)savedObject;

        currentValue = new HugeNumber(save.V);
        collectionsDone = save.D;

        // Recomputes the pending count and the ratio from the restored value.
        Check();
    }
}
