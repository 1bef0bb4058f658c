/*
 * Runs the toy list panel. On first enable it waits for the game instance, creates one row per toy
 * and sorts unlocked toys to the top. Each frame it updates the discover cost, every row and the
 * prestige coin balance. Updates pause between a toy discovery and the box-opened event.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class SubPanel_Toys : MonoBehaviour
{
	public OneToy_Row PrefabOneToyRow;
	public Transform content_Container;
	[SerializeField] private TextMeshProUGUI txtPrestigeCurrency;
	[SerializeField] private TextMeshProUGUI txtDiscoverCost;

	private ToysManager toysController;
	private List<OneToy_Row> rows;
	private bool inited;
	private bool isOpeningBox;

	private void OnEnable()
	{
		if (inited)
		{
			// Later enables only re-sort, because the rows already exist.
			SortByUnlocked();
			return;
		}

		inited = false;

		GameEvents.OnToyDiscovered.AddListener((toy) =>
		{
			isOpeningBox = true;
		});

		GameEvents.OnToyBoxOpened.AddListener(() =>
		{
			isOpeningBox = false;
			SortByUnlocked();
		});

		StartCoroutine(Initialize());
	}

	private IEnumerator Initialize()
	{
		yield return new WaitUntil(() => GameInstance.IsInitialized());

		rows = new List<OneToy_Row>();

		toysController = GameInstance.Get().ToysController;

		//==Create all toy rows==//
		foreach (AToy oneToy in toysController.AllToys)
		{
            OneToy_Row newRow = Instantiate(PrefabOneToyRow, content_Container);
            newRow.Init(oneToy);
            rows.Add(newRow);
        }

        SortByUnlocked();

        inited = true;
	}

	private void SortByUnlocked()
    {
        foreach (OneToy_Row row in rows)
        {
            if (row.MyToy.Level > 0)
            {
                // Moving each unlocked row to index 0 in list order puts unlocked rows on top in
                // reverse, e.g. unlocked A, B, C end up as C, B, A.
                row.transform.SetSiblingIndex(0);
            }
        }
    }

	private void Update()
	{
		if (!inited || isOpeningBox) return;

		txtDiscoverCost.text = toysController.CostToDiscover.ToString(2);

		foreach (OneToy_Row row in rows)
		{
            row.Tick();
        }

		txtPrestigeCurrency.text = PlayerFinances.Get().PrestigeCoins.ToString(2);
	}
}
