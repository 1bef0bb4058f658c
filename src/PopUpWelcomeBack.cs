/*
 * Welcome-back popup that reports what was earned while away. OnInit reads stages, money and
 * damage from the data dictionary and the time since the last exit. It shows the ad button only
 * when money is non-zero. A completed reward ad adds the stored money to the player once more,
 * disables the button and reveals the x2 label.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

public class PopUpWelcomeBack : PopUpLogic
{
	[SerializeField] TextMeshProUGUI txt_StagesDone;
	[SerializeField] TextMeshProUGUI txt_MoneyDone;
	[SerializeField] TextMeshProUGUI txt_DamageDealt;
	[SerializeField] TextMeshProUGUI txt_TimeOut;
	[SerializeField] TextMeshProUGUI goX2Text;
	[SerializeField] Button btnAdsMultiplier;

	HugeNumber moneyValue;

	public override void OnInit(Dictionary<string, object> data)
	{
		// Kept so that a later ad reward can grant this same amount again.
		moneyValue = (HugeNumber)data["money"];

		string staegsDoneText = data["stages"].ToString();
		string moneyDoneText = ((HugeNumber)data["money"]).ToString(2);
		string damageDoneText = ((HugeNumber)data["damage"]).ToString(2);

		txt_TimeOut.text = ToolBox.SecondsToTime(BootGame.TimeSinceLastExit);
		txt_StagesDone.text = staegsDoneText;
		txt_MoneyDone.text = moneyDoneText;
		txt_DamageDealt.text = damageDoneText;
		// The x2 label starts hidden and appears only after a successful ad.
		goX2Text.gameObject.SetActive(false);

		if(moneyValue.IsZero())
		{
			btnAdsMultiplier.gameObject.SetActive(false);
		}
		else
		{
			btnAdsMultiplier.gameObject.SetActive(true);
		}

		// Reset on every init, because a successful ad leaves the button non-interactable.
		btnAdsMultiplier.interactable = true;
	}

	public void OnClickAdMultiply()
	{
		// Subscribes before showing the ad so that the result reaches OnAdWatched; that handler
		// removes the listener again.
		AdsManager.Get().OnAdWatched.AddListener(OnAdWatched);
		AdsManager.Get().ShowRewardVideo();
	}

	/// <summary>
	/// Unsubscribes first so a later ad shown elsewhere does not pay this reward again. The reward
	/// is granted only when the ad was watched.
	/// </summary>
	private void OnAdWatched(bool isOk)
	{
		AdsManager.Get().OnAdWatched.RemoveListener(OnAdWatched);
		if (!isOk) return;
		btnAdsMultiplier.interactable = false;
		PlayerFinances.Get().AddMoney(moneyValue);
		goX2Text.gameObject.SetActive(true);
	}
}
