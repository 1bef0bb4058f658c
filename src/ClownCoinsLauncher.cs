/*
 * Spills a clown's money as pooled coins. It plays the coin sound, chooses how many coins to
 * spawn, and launches each from the spawn point with a random mostly upward force.
 */
using UnityEngine;

public class ClownCoinsLauncher : WMonoSingleton<ClownCoinsLauncher>
{
	/// <summary>
	/// Shared scratch vector, overwritten for every coin before use.
	/// </summary>
	private static Vector2 launchForce;
	[SerializeField] private Transform tCoinsSpawnPoint; //Donde van a salir, a partir de algún hueso probablemente
	[SerializeField] private Vector2 setupLaunchForce; 

	public void LaunchCoins(HugeNumber totalMoney)
	{
		CircusSoundManager.Get().PlaySFX_CoinsDrop();
		
		// The integer Range excludes its max, giving 4 to 7 coins. Amounts below 10 use 2 coins,
		// and amounts below 5 use 1.
		var numCoins = Random.Range(4, 8);
		if (totalMoney.LessThan((HugeNumber)10d)) numCoins = 2;
		if (totalMoney.LessThan((HugeNumber)5d)) numCoins = 1;

		for (var x = 0; x < numCoins; x++)
		{
			var coin = PoolsManager.Get().PoolClownCoins.Spawn().GetComponent<ACoin>();
			coin.transform.SetParent(transform); 

			coin.transform.localPosition =Vector3.zero;
			coin.transform.localScale = Vector3.one * 5;
			launchForce.y = Random.Range(300f,350f);
			launchForce.x = Random.Range(-50f, 50f); 

			var monPerCoin = totalMoney / numCoins;
			// Each coin adds a bonus of one sixth to one eighth of its share. For example, 70 over
			// 7 coins gives 10 + 10/6 ≈ 11.67, so the coins pay out more than totalMoney.
			monPerCoin += monPerCoin / Random.Range(6, 9);
			coin.Launch(tCoinsSpawnPoint, monPerCoin, launchForce);
		}
	}
}
