/*
 * Plays the diamond reward effect. It slides in the top diamond counter, then spawns up to twenty
 * flying diamonds that travel from a start position to that counter, each carrying an equal share
 * of the amount.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CanvasCurrencyTop : WMonoSingleton<CanvasCurrencyTop>
{
	[SerializeField] private GameObject container;

	[SerializeField] private TopAnimatedCurrencyContainer diamondsContainer;
	[SerializeField] private Transform tCenterPosition;

	[SerializeField] private FlyingCurrency prefabFlyingCurrency;

	private void Awake()
	{
		diamondsContainer.ForceHide();
	}

	public void ShowDiamonds(double qty, Vector3 originalPosition)
	{
		StartCoroutine(DoDiamondsEffect(qty, originalPosition));
	}

	private IEnumerator DoDiamondsEffect(double qty, Vector3 originalPosition)
	{
		//==Cap visual particles==//
		int qtyVisualDiamonds = (int)qty;
		// Example: qty 45 gives 20 particles, each carrying Floor(45 / 20) = 2. A qty below 1
		// gives zero particles, and the loop does not run.
		if (qtyVisualDiamonds > 20) qtyVisualDiamonds = 20;

		diamondsContainer.Show(qtyVisualDiamonds);

		//==Instantiate virtual diamonds==//
		for (int i = 0; i < qtyVisualDiamonds; i++)
		{
			FlyingCurrency newFlyingCurrency = Instantiate(prefabFlyingCurrency, container.transform);
			Vector3 flyTargetPosition = diamondsContainer.tCurrencyTargetFlyPosition.position;
			originalPosition.z = flyTargetPosition.z;

			// Yields a frame on every third diamond (i = 0, 3, 6...), so the launches are spread
			// over several frames.
			if (i % 3 == 0) yield return null;

			newFlyingCurrency.DoDiamonds(originalPosition, flyTargetPosition, Math.Floor((double)qty / qtyVisualDiamonds));
		}
	}

    private void Hide()
    {
        container.SetActive(false);
    }
}
