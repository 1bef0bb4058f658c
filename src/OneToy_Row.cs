/*
 * Drives one row of the toys list. Init sets the name, level and avatar. Tick, called every frame
 * by the panel, switches between the locked and unlocked layouts. For unlocked toys it also
 * refreshes cost, effect, upgrade quantity and whether prestige coins cover the cost.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OneToy_Row : MonoBehaviour, INotNullFieldsCheckeable
{
	public TextMeshProUGUI txt_ToyName;
	public TextMeshProUGUI txt_ToyLevel;
	public TextMeshProUGUI txt_CurrentCost;
	public TextMeshProUGUI txt_CurrentPower;
	public Button btn_Upgrade;
	public TextMeshProUGUI btn_Upgrade_Qty_Text;
	public TextMeshProUGUI btn_Upgrade_Effect_Text;
	public Image imgAvatar;

	[SerializeField] private GameObject goBGAvatar_Locked;
	[SerializeField] private GameObject container_Unlocked;
	[SerializeField] private GameObject container_Locked;

	private AToy toy;
	public AToy MyToy => toy;

	private void OnEnable()
	{
		AssertFieldsOnEnable();
	}

	public void AssertFieldsOnEnable()
	{
	}

	public void Init(AToy toy)
	{
		this.toy = toy;

		txt_ToyName.text = toy.Name;
		txt_ToyLevel.text = "Lvl " + toy.Level.ToString("F0");

		AtlasCacher.SetSpriteToUIImage(imgAvatar, toy.Image.name);
	}

	public void OnClick_Upgrade()
	{
		toy.LevelUp();
	}

	public void Tick()
	{
		// A toy at level zero counts as locked, and its avatar becomes a 30% opaque black
		// silhouette.
		bool unlocked = toy.Level > 0;

		container_Locked.SetActive(!unlocked);
		container_Unlocked.SetActive(unlocked);

		txt_ToyLevel.text = "Lvl <color=#0286D5>" + toy.Level.ToString() + "</color>";

		imgAvatar.color = unlocked ? Color.white : new Color(0, 0, 0, 0.3f);
		goBGAvatar_Locked.SetActive(!unlocked);

		if (unlocked)
        {
			HugeNumber actualCost = toy.CalculatedCost;
			// An exact balance can upgrade.
			bool canAfford = PlayerFinances.Get().PrestigeCoins.BiggerOrEqualsThan(actualCost);

			btn_Upgrade.interactable = canAfford;
			txt_CurrentCost.text = actualCost.ToString(2);
			txt_CurrentPower.text = toy.Effector.GetString(3);
			btn_Upgrade_Qty_Text.text = "Upg x" + toy.BuyQty.ToString(2);
			btn_Upgrade_Effect_Text.text = "+" + MyToy.BuyIncrementValue.ToDouble().ToString("F3");
			// The cost is recalculated at the end of each tick, after the label and button were
			// set from the value read above.
			MyToy.CalculateCurrentCost();
		}
	}
}
