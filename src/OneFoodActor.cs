/*
 * A pooled food projectile that carries a damage value. Init sets its power and picks the critical
 * or common sprite and scale. On any trigger contact while active, a clown sensor first makes its
 * clown eat the food. After any contact the food returns to the cannon-food pool or the regular
 * pool, according to isCannonFood.
 */
using FatGameAwards;
using UnityEngine;

public class OneFoodActor : MonoBehaviour
{
    [SerializeField]
    private Sprite spriteCommon;

    [SerializeField]
    private Sprite spriteCritical;

    [SerializeField]
    private float scaleCommon;

    [SerializeField]
    private float scaleCritical;

    [SerializeField]
    private SpriteRenderer spriteRenderer;

    public bool isCannonFood = false;

    private HugeNumber foodPower;
    public HugeNumber FoodPower { get { return foodPower; } }

    public void Init(HugeNumber power, bool isCritical)
    {
        foodPower = power;

        transform.localScale = Vector3.one * (isCritical ? scaleCritical : scaleCommon);
        spriteRenderer.sprite = isCritical ? spriteCritical : spriteCommon;
    }

    private void ForceDestroy()
    {
        GameInstance.Get().Pools.PoolFoods.DeSpawn(transform);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Skips triggers that arrive while the object is inactive, such as after it has already
        // been despawned.
        if (!gameObject.activeSelf)
            return;

        var clown = other.transform.GetComponent<FatClownSensor>();
        if (clown != null)
        {
            clown.ClownActor.EatFood(this);
            if (isCannonFood)
                GameInstance.Get().Pools.PoolCannonFoods.DeSpawn(transform);
            else
                GameInstance.Get().Pools.PoolFoods.DeSpawn(transform);
        }
        else
        {
            // Any other contact returns the food to its own pool as well.
            (isCannonFood ? GameInstance.Get().Pools.PoolCannonFoods : GameInstance.Get().Pools.PoolFoods).DeSpawn(transform);
        }
    }
}
