/*
 * Wraps PathologicalGames spawn pools. Each APool binds one prefab to one named SpawnPool.
 * PoolsManager, a WMonoSingleton, builds three of these in Awake, for food, cannon food and clown
 * coins, all under its own transform.
 */
using System;
using PathologicalGames;
using UnityEngine;

public class APool
{
    public APool(Transform prefab, string poolName, Transform container = null)
    {
        if(pool != null)
		{
            throw new Exception("[PoolManager] Already initialyzed");
		}

        // A caller-given container hosts the pool; otherwise a new root GameObject named Pool_
        // plus the pool name is created.
        GameObject containerObject = null;
        if(container != null)
		{
            containerObject = container.gameObject;
        }
        else
		{
            containerObject = new UnityEngine.GameObject("Pool_" + poolName);
        }

        this.prefab = prefab;
        pool = PoolManager.Pools.Create(poolName, containerObject);
    }

    /// <summary>
    /// Always spawns the prefab given to the constructor.
    /// </summary>
    public Transform Spawn()
	{
        return pool.Spawn(prefab);
	}

    public void DeSpawn(Transform t)
	{
        pool.Despawn(t);
    }

    public void DeSwpawnAll()
	{
        pool.DespawnAll();
    }

    protected SpawnPool pool;
    private Transform prefab;
}
public class PoolsManager : WMonoSingleton<PoolsManager>
{
    public APool PoolFoods
	{
		get
		{
            return poolFoods;
		}
	}

    public APool PoolCannonFoods
    {
        get
        {
            return poolCannonFoods;
        }
    }

    public APool PoolClownCoins
    {
        get
        {
            return poolClownCoins;
        }
    }

    [SerializeField]
    private OneFoodActor prefabFood;

    [SerializeField]
    private OneFoodActor prefabFoodCannon;

    [SerializeField]
    private ACoin prefabClownCoin;

    /// <summary>
    /// Assigned only in Awake, so the properties above return null if read before it runs.
    /// </summary>
    private APool poolFoods;
    private APool poolCannonFoods;
    private APool poolClownCoins;



	private void Awake()
	{
        poolFoods = new APool(prefabFood.transform, "PoolFoods", this.transform);
        poolCannonFoods = new APool(prefabFoodCannon.transform, "PoolCannonFoods", this.transform);
        poolClownCoins = new APool(prefabClownCoin.transform, "PoolClownCoins", this.transform);
    }
}
