/*
 * Singleton that spawns pooled EffectMoneyText popups for money drops. The pool exists from
 * OnEnable to OnDisable, so spawning works only while the component is enabled. Each spawn
 * subscribes OnShouldDespawn, which unsubscribes and returns the popup to the pool when it has
 * finished rising.
 */
using PathologicalGames;
using UnityEngine;

public class EffectMoneyTextController : WMonoSingleton<EffectMoneyTextController>
{
    const string POOL_EFFECTS_NAME = "MoneyTextEffect"; 
    
    [SerializeField]
    private Transform tMoneyTextSpawnPosition;
    
    [SerializeField]
    private EffectMoneyText prefabMoneyTextEffect;
    
    void OnEnable()
    {
        // Create a pool
        PoolManager.Pools.Create(POOL_EFFECTS_NAME);
    }

    void OnDisable()
    {
        PoolManager.Pools[POOL_EFFECTS_NAME].DespawnAll();
        PoolManager.Pools.Destroy(POOL_EFFECTS_NAME);
    }

    public void ShowMoneyOnPlace(Vector3 pos, HugeNumber moneyDrop)
    {
        var one = PoolManager.Pools[POOL_EFFECTS_NAME].Spawn(prefabMoneyTextEffect.transform).GetComponent<EffectMoneyText>();
        var str = moneyDrop.ToString(2);
        // z comes from this controller, so the popup sits at the controller's depth rather than
        // the caller's.
        pos.z = transform.position.z;
        one.OnDespawn += OnShouldDespawn;
        one.Show(str, pos);
    }

    public void ShowClownMoneyDrop(HugeNumber moneyDrop)
    {
        var one = PoolManager.Pools[POOL_EFFECTS_NAME].Spawn(prefabMoneyTextEffect.transform).GetComponent<EffectMoneyText>();
        var str = moneyDrop.ToString(2);
        one.OnDespawn += OnShouldDespawn;
        one.Show(str, tMoneyTextSpawnPosition.position);
    }

    void OnShouldDespawn(EffectMoneyText despawnTarget)
    {
        // Unsubscribing before the despawn stops a reused instance from carrying two handlers into
        // its next spawn.
        despawnTarget.OnDespawn -= OnShouldDespawn;
        PoolManager.Pools[POOL_EFFECTS_NAME].Despawn(despawnTarget.transform);
    }
}
