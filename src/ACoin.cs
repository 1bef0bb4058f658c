/*
 * Pooled coin that is launched with a force and pays its value to the player when tapped or when
 * its 5 to 8 second timer runs out. On payment it shows the amount and despawns itself to the
 * clown coin pool.
 */
using UnityEngine;

public class ACoin : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rigid;
    HugeNumber moneyValue;
    float timer;
    
    private void OnEnable()
    {
        // A far-off timer keeps an enabled but not yet launched coin from collecting itself.
        timer = 1e10f;
    }

    public void Launch(Transform spawnPos,HugeNumber value, Vector2 force)
    {
        moneyValue = new HugeNumber(value);
        transform.position = spawnPos.position+new Vector3(0,0,Random.Range(-0.04f,0.05f));
        transform.rotation = Quaternion.identity;
        rigid.AddForce(force);
        timer = Random.Range(5f,8f);

    }
	
    private void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            // Pushing the timer away stops Update from paying the coin again before it despawns.
            timer = 9999;
            OnTap();
        }
    }

    public void OnTap()
    {
        PlayerFinances.Get().AddMoney(moneyValue);
	            
        var pointSpawn = transform.position -new Vector3(0,-0.5f,0.1f);
        EffectMoneyTextController.Get().ShowMoneyOnPlace(pointSpawn,moneyValue);
        
        PoolsManager.Get().PoolClownCoins.DeSpawn(transform);
    }
}
