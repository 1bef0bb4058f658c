/*
 * Counts the player's food launches while the cannon is unlocked and fires every CANNON_BASE_TAPS
 * launches. Each shot carries TimmiesManager's damage per second times CANNON_BASE_SECONDS_DMG,
 * and a fill image shows progress toward the next shot.
 */
using UnityEngine;
using UnityEngine.UI;

public class CannonManager : WMonoSingleton<CannonManager>
{
	[SerializeField] private GameObject container;
	[SerializeField] private Image fillTaps;
	[SerializeField] private OneTimmyFoodLauncher foodLauncher;
	
	bool isUnlocked;
	int qtyTaps;


	private void Awake()
	{
		container.SetActive(false);
		
		// The listener is always added, and OnPlayerTap ignores launches while the cannon is
		// locked.
		GameEvents.OnTapFoodLaunched.AddListener(OnPlayerTap);
		fillTaps.fillAmount = 0;
	}

	public void SetUnlocked(bool unlocked)
	{
		isUnlocked = unlocked;
		container.SetActive(unlocked);
	}

	void OnPlayerTap()
	{
		if(!isUnlocked)return;
		
		var qtyTapsToShoot = AllGameSettings.Get()._CIRCUS_IMPROVEMENTS_.CANNON_BASE_TAPS; 
		
		qtyTaps++;
		if (qtyTaps >= qtyTapsToShoot)
		{
			Shoot();
			qtyTaps = 0;
		}
		// With 10 taps per shot, 3 taps give a fill of 0.3. The shot resets the count, so the fill
		// drops back to 0.
		fillTaps.fillAmount = (float) qtyTaps / (float) qtyTapsToShoot;
	}

	void Shoot()
	{
		var totalDamage = TimmiesManager.Get().DmgPerSecond * AllGameSettings.Get()._CIRCUS_IMPROVEMENTS_.CANNON_BASE_SECONDS_DMG;
		foodLauncher.LaunchCannonFood(totalDamage);
	}
}
