/*
 * Top bar HUD that redraws money, stage, clown health and sub-stage progress every frame from the
 * game managers. It switches between the normal and boss layouts in response to game events. Awake
 * wires the go and leave boss buttons and the event listeners, then sets the normal layout.
 * Starting a boss hides the sub-stages and shows the timer and the leave button. Failing a boss
 * shows only the go button. Killing a boss or super boss, or a loot hat finishing, restores the
 * normal layout, while a loot hat appearing hides the stage info.
 */
using DG.Tweening;

using Sirenix.OdinInspector;

using System.Collections.Generic;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class UI_TopBar : MonoBehaviour
{

	public GameObject StagesInfoContainer;
	public Image fill_health;
	public TextMeshProUGUI txt_Money;
	public TextMeshProUGUI txt_Stage;
	public TextMeshProUGUI txt_SubStageDamage;
	public TextMeshProUGUI txt_SubStagesProgress;

	public Button btnLeaveBoss;
	public Button btnGoBoss;
	public TextMeshProUGUI txtBossTimer;
	public GameObject goContainerTimer;

	[SerializeField] GameObject goSubStagesContainer;


	public Image fill_BossTimer;
	void Awake()
	{
		btnLeaveBoss.onClick.AddListener(OnClicked_LeaveBoss);
		btnGoBoss.onClick.AddListener(OnClicked_GoBoss);

		GameEvents.OnBossFailed.AddListener(OnBossFailed);
		GameEvents.OnClownKilled.AddListener(OnClownKilled);
		GameEvents.OnBossStarted.AddListener(OnBossStarted);
		GameEvents.OnLootHatAppears.AddListener(OnHatAppears);
		GameEvents.OnLootHatFinished.AddListener(OnHatFinished);
		// The starting layout has the boss buttons and timer hidden and the sub-stage progress
		// shown.
		btnGoBoss.gameObject.SetActive(false);
		btnLeaveBoss.gameObject.SetActive(false);
		goContainerTimer.SetActive(false);
		goSubStagesContainer.SetActive(true);

	}

	private void OnHatAppears()
	{
		StagesInfoContainer.SetActive(false);
	}

	/// <summary>
	/// Restores what OnHatAppears hid and also clears any boss controls, which leaves the same
	/// layout Awake sets.
	/// </summary>
	private void OnHatFinished()
	{
		StagesInfoContainer.SetActive(true);
		goContainerTimer.SetActive(false);
		btnLeaveBoss.gameObject.SetActive(false);
		btnGoBoss.gameObject.SetActive(false);
		goSubStagesContainer.SetActive(true);
	}

	void OnClicked_LeaveBoss()
	{
		GameEvents.OnBossCancelClicked.Invoke();

		// Records the stage current at the moment of the tap as the event's only parameter.
		var tempDictionary = new Dictionary<string, object>()
		{
			{"STAGE", StagesManager.Get().CurrentStage},
		};

		AnalyticsManager.Get().LogEvent("BOSS_TAP_LEAVE", tempDictionary);

	}

	void OnClicked_GoBoss()
	{
		GameEvents.OnGoBossClicked.Invoke();

		var tempDictionary = new Dictionary<string, object>()
		{
			{"STAGE", StagesManager.Get().CurrentStage},
		};

		AnalyticsManager.Get().LogEvent("BOSS_TAP_GO", tempDictionary);
	}

	void OnBossStarted()
	{
		goSubStagesContainer.SetActive(false);
		btnGoBoss.gameObject.SetActive(false);
		btnLeaveBoss.gameObject.SetActive(true);
		goContainerTimer.SetActive(true);


	}

	/// <summary>
	/// After a failure only the go button shows, so the boss can be started again from the bar.
	/// </summary>
	void OnBossFailed()
	{
		goSubStagesContainer.SetActive(false);
		goContainerTimer.SetActive(false);
		btnLeaveBoss.gameObject.SetActive(false);
		btnGoBoss.gameObject.SetActive(true);
	}

	void OnClownKilled(bool isBoss, bool isSuperBoss)
	{
		// Kills of ordinary clowns leave the layout unchanged; only boss kills restore the normal
		// layout.
		if(isBoss || isSuperBoss)
		{
			goContainerTimer.SetActive(false);
			btnLeaveBoss.gameObject.SetActive(false);
			btnGoBoss.gameObject.SetActive(false);
			goSubStagesContainer.SetActive(true);

		}
	}

	// Update is called once per frame
	void Update()
	{
		// Skips frames until the game instance exists, because every value below comes from its
		// managers.
		if(!GameInstance.IsInitialized())
			return;

		StagesManager stageManager = GameInstance.Get().ManagerStages;
		FatClownsManager fatClownManager = GameInstance.Get().ManagerFatClowns;
		FatClownData fatClownData = fatClownManager.ClownData;

		// The health bar follows the current clown's fill ratio every frame.
		fill_health.fillAmount = fatClownData.FillRatio;

		txt_Money.text = PlayerFinances.Get().Money.ToString(2);
		txt_Stage.text = "Stage: " + stageManager.CurrentStage;
		txt_SubStageDamage.text = $"{fatClownManager.ClownData.CurrentHealth.ToString(2)} / {fatClownManager.ClownData.TargetHealth.ToString(2)}";


		if(StagesManager.Get().IsFightingBoss)
		{
			// The fill is BossTimer over the boss time limit; for example, 15 of 30 seconds fills
			// half the bar. The text shows the timer with two decimals.
			fill_BossTimer.fillAmount = fatClownManager.BossTimer / GameInstance.Get().ManagerFatClowns.GetTimeToBeatBoss();
			txtBossTimer.text = fatClownManager.BossTimer.ToString("F2");
			// Sub-stage progress is blanked during a boss fight.
			txt_SubStagesProgress.text = "";

		}
		else
		{
			// Outside boss fights the progress reads current over total, for example 3/10.
			txt_SubStagesProgress.text = $"{stageManager.CurrentSubStage}/{stageManager.TotalSubStage}";
		}
	}


}
