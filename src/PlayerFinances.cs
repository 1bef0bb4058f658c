/*
 * Holds the player's money, prestige coins, diamonds and metal pieces in a lazily created
 * singleton. It saves money, prestige coins and diamonds as strings and parses them back on load.
 * A prestige reset clears only money.
 */
using System;

using GameSparks;
using GameSparks.Core;
using GameSparks.Api.Responses;
using Sirenix.OdinInspector;
using UnityEngine;
using Number = System.String;



public class PlayerFinances : ISaveableRoot, IPrestigeResteable
{
	private static PlayerFinances instance;
	private HugeNumber money=HugeNumber.Zero();
    public HugeNumber PrestigeCoins = new HugeNumber(0);
    private double diamonds;

    public double MetalPieces = 0;
    /// <summary>
    /// Creates the instance on first access. After that, Initialize on any other object returns
    /// early.
    /// </summary>
    public static PlayerFinances Get()
    {
        if (instance == null)
        {
            instance = new PlayerFinances();
        }

        return instance;
    }
    
    
    public HugeNumber Money => money;
    public double Diamonds => diamonds;

    private double diamondsBeforeAdding;
	public double DiamondsBeforeAdding => diamondsBeforeAdding;
	

	public void Initialize()
	{
		if (instance != null)
			return;

		instance = this;
		money = new HugeNumber(0);
	}

	public void AddDiamonds(double qty)
	{
		// Records the old balance before adding, so callers can read the amount before the change.
		diamondsBeforeAdding = diamonds;
        diamonds = diamonds + qty;
    }

    public void SpendDiamonds(double qty)
    {
        diamonds = diamonds - qty;
    }
	
    public void AddMoney(HugeNumber qty)
    {
        money += qty;
        // GoldSpawn fires only for positive amounts. The all-time maximum is still checked on
        // every call.
        if (qty.BiggerThan(0.0d))
        {
            GameEvents.GoldSpawn.Invoke(qty);
        }

        //update max money
        if (this.Money.BiggerThan(StatsContainer.Get().MaxMoneyReached))
        {
            // CopyFrom writes into the stats value in place instead of replacing its reference.
            StatsContainer.Get().MaxMoneyReached.CopyFrom(this.Money);
        }
    }

	public void SpendMoney(HugeNumber qty)
	{
		// A spend larger than the balance leaves money at zero rather than negative.
		money = money - qty;
		if (money.LessThan(0))
        {
			money = HugeNumber.Zero();
        }
	}

    #region Saver Loader
    public object GetSaveObject()
    {
        FinancesSaveObject returnObject = new FinancesSaveObject()
        {
            Money = this.Money.ToSaveString(),
            PrestigeCoins = this.PrestigeCoins.ToSaveString(),
            Diamonds = this.diamonds.ToString()
        };

        return returnObject;
    }

    public void LoadFromJSONString(string saveString)
    {
        var saveObject = JsonUtility.FromJson<FinancesSaveObject>(saveString);
       
        // Reads the three string fields written by GetSaveObject. Diamonds are parsed with
        // Double.Parse.
        this.money = new HugeNumber(saveObject.Money);
        this.PrestigeCoins = new HugeNumber(saveObject.PrestigeCoins);
        this.diamonds = Double.Parse(saveObject.Diamonds);
    }
    #endregion
    
    #region Prestige

    public void ResetForPrestige()
    {
        // Prestige coins and diamonds are kept across a prestige.
        this.money = new HugeNumber(0);
    }

    #endregion
}
