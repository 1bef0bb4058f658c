/*
 * Takes food from a pool and launches it so it reaches the current clown's height at the clown's x
 * position.
 */
using UnityEngine;
public class OneTimmyFoodLauncher : MonoBehaviour
{
    public float LaunchSpeed_Min;
    public float LaunchSpeed_Max;

    public Transform clownPos;

    public void LaunchCannonFood(HugeNumber foodPower)
    {
        OneFoodActor otherFood = GameInstance.Get().Pools.PoolCannonFoods.Spawn().GetComponent<OneFoodActor>();

        CreateAndLaunchFood(foodPower, otherFood, false);
    }

    public void LaunchFood(HugeNumber foodPower, bool isCritical = false)
    {

        OneFoodActor otherFood = GameInstance.Get().Pools.PoolFoods.Spawn().GetComponent<OneFoodActor>();

        CreateAndLaunchFood(foodPower, otherFood,isCritical);
    }

    private void CreateAndLaunchFood(HugeNumber foodPower, OneFoodActor newFood, bool isCritical)
    {
        // Re-reads the current clown on every launch, so the target follows whichever clown is
        // active.
        clownPos = GameInstance.Get().ManagerFatClowns.CurrentClown.transform;

        newFood.transform.position = transform.position;
        newFood.transform.rotation = Quaternion.identity;

        newFood.Init(foodPower, isCritical);
        float randomSpeed = Random.Range(LaunchSpeed_Min, LaunchSpeed_Max);
        float launchHeight = transform.position.y;
        float targetHeight = clownPos.position.y;
        float gravity = Physics2D.gravity.y;
        float a = 0.5f * gravity;
        float b = randomSpeed;
        float c = launchHeight - targetHeight;

        // Solves launchHeight + v*t + 0.5*g*t^2 = targetHeight for t. With g negative, this root
        // is the later, descending crossing. Example: g -10, v 10 and equal heights give (-10 -
        // 10) / (-10) = 2 s. A target above the reachable height makes the square root NaN.
        float t = (-b - Mathf.Sqrt(b * b - 4 * a * c)) / (2 * a);

        // Covers the horizontal distance in that time: a gap of 6 over 2 s gives 3.
        float horizontalVelocity = (clownPos.position.x - transform.position.x) / t;


        Vector2 launchVelocity = new Vector2(horizontalVelocity, randomSpeed);

        newFood.GetComponent<Rigidbody2D>().velocity = launchVelocity;
    }
}
