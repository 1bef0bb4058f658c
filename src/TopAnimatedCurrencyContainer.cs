/*
 * Top diamond counter that slides in from 600 units to the left and counts up as each flying
 * diamond arrives. Two seconds after the last one arrives, it shows the final balance from the
 * player's finances and hides.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class TopAnimatedCurrencyContainer : MonoBehaviour
{
	[SerializeField] public Transform tCurrencyTargetFlyPosition;
	[SerializeField] private GameObject container;
	[SerializeField] private TextMeshProUGUI txtDiamondsQty;

	public bool isShowing;

	private double currencyTextWhenStart;
	private int totalVisualDiamonds;
	private Vector3 origPos;

	public void Show(int qtyVisualCurrency)
	{
		totalVisualDiamonds = qtyVisualCurrency;

		// If the counter is already showing, only the expected count is replaced, and the text and
		// listener stay as they are.
		if (isShowing) return;

		// Clearing first keeps exactly one listener on the shared static event.
		FlyingCurrency.OnDiamondReached.RemoveAllListeners();
		FlyingCurrency.OnDiamondReached.AddListener(OnFlyingCurrencyReached);

		container.SetActive(true);

		currencyTextWhenStart = PlayerFinances.Get().DiamondsBeforeAdding; //The amount of diamonds the player had before starting to add this currency.
		txtDiamondsQty.text = currencyTextWhenStart.ToString();

		isShowing = true;

		origPos = container.transform.position.GetClone();
		container.transform.position -= new Vector3(600, 0);

		container.transform.DOMove(origPos, 0.6f);
	}

	private void OnFlyingCurrencyReached(double qtyVisualDiamondsToReceive)
	{
		currencyTextWhenStart += qtyVisualDiamondsToReceive;

		txtDiamondsQty.text = currencyTextWhenStart.ToString();

		totalVisualDiamonds--;
		if (totalVisualDiamonds <= 0)
		{
			txtDiamondsQty.text = PlayerFinances.Get().Diamonds.ToString();
			Invoke("Hide", 2f);
		}
	}

	public void Hide()
	{
		// A new Show during the two-second wait raises the count again, so this call returns and
		// the counter stays visible.
		if (totalVisualDiamonds > 0) return;

		isShowing = false;
		ForceHide();
	}

	public void ForceHide()
	{
		isShowing = false;

		container.SetActive(false);
	}


}
