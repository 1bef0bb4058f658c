/*
 * Fills a character details popup once from the OneTimmyController passed under "timmyToShow":
 * name, avatar, damage, level, next boost level, boost fill and total boost multiplier. Values are
 * copied at open time, and nothing in this class updates them while the popup stays open.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopUpLogic_TimmyDetails : PopUpLogic
{
	[SerializeField] TextMeshProUGUI txtClickerName;
	[SerializeField] Image imgAvatar;
	[SerializeField] TextMeshProUGUI txtDmgPerSecond;
	[SerializeField] TextMeshProUGUI txtLevel;
	[SerializeField] TextMeshProUGUI txtNextLevelBoost;
	[SerializeField] TextMeshProUGUI txtNextBoost;
	[SerializeField] Image fillBoost;
	[SerializeField] TextMeshProUGUI txtTotalBoost;
	[SerializeField] TextMeshProUGUI txtDescription;

    public override void OnInit(Dictionary<string, object> data)
    {
		// A missing key throws, and an object of another type becomes null and fails on the next
		// line.
		OneTimmyController timmyController = data["timmyToShow"] as OneTimmyController;

		this.txtClickerName.text = timmyController.MySettings.Name;
		AtlasCacher.SetSpriteToUIImage(this.imgAvatar, timmyController.MySettings.AvatarImage.name);
		this.txtDmgPerSecond.text = timmyController.CurrentValues.Damage.ToString(2);
		this.txtLevel.text = "Level " + timmyController.CurrentValues.Level.ToString(2);
		this.txtNextLevelBoost.text = "Level " + timmyController.CurrentValues.NextLevelBoost.ToString();
		// BoostRatio goes straight to fillAmount, which Unity clamps to the 0 to 1 range.
		this.fillBoost.fillAmount = timmyController.CurrentValues.BoostRatio;
		// The multiplier is cast to HugeNumber so it uses the same two-digit ToString formatting
		// as the other numbers.
		this.txtTotalBoost.text = "x" + ((HugeNumber)timmyController.TotalBoostMultiplier).ToString(2);
		this.txtDescription.text = timmyController.MySettings.StoryDescription;
    }
}
