/*
 * Owns every audience person, the six skill slots and the timer that earns new discoveries.
 * Initialize must run before the save loads: it builds the slots, creates a person for each
 * settings asset marked UseThis, and indexes them by StringID, which LoadFromJSONString uses to
 * restore levels, time and slot choices. Tick does nothing until both steps are done. It then
 * ticks persons and slots and turns elapsed time into collectable discoveries. DiscoverAPerson
 * spends one collectable discovery to level up a person.
 */
using System.Collections.Generic;
using System.Linq;
using SRF;
using UnityEngine;
using UnityEngine.Events;

public class AudienceManager : WMonoSingleton<AudienceManager>,ISaveableRoot
{
	/// <summary>
	/// Tick clamps the timer-earned discovery count to this value.
	/// </summary>
	private const int MAX_PERSONS_QUEUE = 2;
	private const int SLOTS_QTY = 6;
	public List<AAudiencePerson> allDiscoveredPersons;
	[SerializeField]public List<AAudiencePerson> allPersons;
	public AAudiencePerson firstPerson;
	[SerializeField]public Dictionary<string, AAudiencePerson> AllPersonsById;
	double AccummulatedTime;
	/// <summary>
	/// Seconds of accumulated time per earned discovery.
	/// </summary>
	private double DISCOVER_RATE_TIME=3600;

	double elapseTimeNextDiscover;
	public double ElapseTimeNextDiscover { get { return elapseTimeNextDiscover; } }
	int qtyReadyToCollect;
	public int QtyReadyToCollect{ get { return qtyReadyToCollect; } }
	public int TotalDiscovered { get { return totalDiscovered; } }
	int totalDiscovered;
	bool inited, loaded;

	public readonly UnityEventAudiencePerson OnPersonSelectionStarted = new UnityEventAudiencePerson();
	public readonly UnityEventAudiencePerson OnPersonUnSelected = new UnityEventAudiencePerson();
	public readonly UnityEvent OnPersonSelectionFinished = new UnityEvent();

	List<AudienceSelectedSlot> selectionSlots;

	public AudienceSelectedSlot GetSlotAt(int index) { return selectionSlots[index]; }
	
	#region INIT
	public void Initialize()
	{
		selectionSlots = new List<AudienceSelectedSlot>();
		for (int x = 0; x < SLOTS_QTY; x++)
		{
			var sl = new AudienceSelectedSlot { index = x };
			selectionSlots.Add(sl);
			// UIBackPanel must provide at least SLOTS_QTY visual slots; each one is bound to its
			// slot object.
			UIBackPanel.Get().VisualSkillSlots[x].Initialize(sl);
			sl.UnlockLevel = AllGameSettings.Get()._AUDIENCE_.STAGES_UNLOCK_SLOTS[x];
		}

		// Loads every AAudiencePersonSettings asset found under Resources; assets with UseThis off
		// are skipped below.
		List<AAudiencePersonSettings> personSettings = Resources.LoadAll<AAudiencePersonSettings>("").ToList();
		allPersons = new List<AAudiencePerson>();
		foreach (var ps in personSettings)
		{
			if (ps.UseThis)
			{
				var newP = new AAudiencePerson(ps);
				allPersons.Add(newP);
				if (newP.Settings.StringID == AllGameSettings.Get()._AUDIENCE_.FIRST_PERSON_ID)
				{
					firstPerson = newP;
				}
			}
		}
		SortPersons();
		// ToDictionary throws on a duplicate key, so StringIDs must be unique among the used
		// assets.
		AllPersonsById = allPersons.ToDictionary(x => x.Settings.StringID, x => x);
		allDiscoveredPersons=new List<AAudiencePerson>();
		
		// The listener is added only while the last slot is still locked, since it only reacts to
		// slot unlock stages.
		if (StagesManager.Get().MaxStage < AllGameSettings.Get()._AUDIENCE_.STAGES_UNLOCK_SLOTS[5])
		{
			StagesManager.Get().OnMaxStageSurpased.AddListener(OnMaxStageSurpased);
		}
		
		inited = true;
	}

	void OnMaxStageSurpased()
	{
		// Reaching exactly a slot's unlock stage grants one discovery. This increment is not
		// clamped here, but the next Tick that earns time-based discoveries clamps the count to
		// MAX_PERSONS_QUEUE.
		if (AllGameSettings.Get()._AUDIENCE_.STAGES_UNLOCK_SLOTS.Contains(StagesManager.Get().MaxStage))
		{
			qtyReadyToCollect++;
		}
	}

	public void TestAddDiscoverPerson()
	{
		qtyReadyToCollect++;
		
	}

	void SortPersons()
	{
		allPersons.Sort(Sorter);
	}
	#endregion
	
	#region Discover Person
	
	public void DiscoverAPerson()
	{
		AAudiencePerson discover = null;
		// The configured first person is always discovered first. After that an undiscovered
		// person is picked at random, and once everyone is discovered a random person is levelled
		// up again.
		if (firstPerson.IsDiscovered() == false) discover = firstPerson;
		else
		{
			var undiscovered = allPersons.Where(p => p.Level <= 0).ToList();
			if (undiscovered.Count > 0)
			{	
				discover = undiscovered.Random();
			}
			else
			{
				discover = allPersons.Random();
			}
		}

		
		// Levels above 1 have the same effect as 1 in AAudiencePerson.Tick.
		discover.Level += 1;
		qtyReadyToCollect--;
		CheckDiscoveredPersons();
		
		var dic = new Dictionary<string, object> {{"discoveredPerson", discover}};
		// Re-sorting moves the newly discovered person into the discovered group at the front.
		SortPersons();
		PopUpsManager.Get().Show(EPopUp_Type.AudiencePersonDiscovered, dic);


		var analyticsData = new Dictionary<string, object>{ {"person", discover.Settings.Name} };
		AnalyticsManager.Get().LogEvent("PERSON_DISCOVERED", analyticsData);
	}

	/// <summary>
	/// Appends each newly discovered person once and keeps earlier entries in place.
	/// </summary>
	void CheckDiscoveredPersons()
	{
		foreach (var ap in allPersons)
		{
			if (ap.Level > 0 && !allDiscoveredPersons.Contains(ap))
			{
				allDiscoveredPersons.Add(ap);
			}
		}
	}

	#endregion
	
	public void Tick()
	{
		if (!inited||!loaded)return;
		// Recounted from scratch each frame from the persons' levels.
		totalDiscovered = 0;
		allPersons.ForEach(p =>
		{
			p.Tick();
			if (p.IsDiscovered()) totalDiscovered += 1;
		});
		
		foreach (var sl in selectionSlots) sl.Tick();

		// The discovery timer runs only once the max stage reaches the first slot's unlock stage;
		// before that it stays at zero.
		if (StagesManager.Get().MaxStage < AllGameSettings.Get()._AUDIENCE_.STAGES_UNLOCK_SLOTS[0])
		{
			AccummulatedTime = 0; 
		}
		else
		{
			AccummulatedTime+=Time.deltaTime;
			elapseTimeNextDiscover = DISCOVER_RATE_TIME-AccummulatedTime;
			// With 7300 seconds accumulated, floor(7300 / 3600) = 2 discoveries are added, the
			// count is clamped to 2, and 100 seconds carry over.
			var howManyDiscovers = (int) System.Math.Floor(AccummulatedTime / DISCOVER_RATE_TIME);
			if (howManyDiscovers > 0)
			{
				qtyReadyToCollect += howManyDiscovers;
				if (qtyReadyToCollect > MAX_PERSONS_QUEUE) qtyReadyToCollect = MAX_PERSONS_QUEUE;
				AccummulatedTime -= howManyDiscovers * DISCOVER_RATE_TIME;
			}	
		}
		
		// Lights the audience panel and collect-button signals while any discovery is waiting.
		if (qtyReadyToCollect > 0)
		{
			SignalBreadCrumbsManager.Get().SetValue(ESignalBreadCrumb_Type.PanelAudience, true);
			SignalBreadCrumbsManager.Get().SetValue(ESignalBreadCrumb_Type.Audience_CollectButton, true);
		}
	}
	/// <summary>
	/// Puts discovered persons before undiscovered ones. List.Sort is not stable, so order within
	/// each group can change on each sort.
	/// </summary>
	int Sorter(AAudiencePerson a, AAudiencePerson b)
	{
		if (a.IsDiscovered() && !b.IsDiscovered()) return -1;
		if (!a.IsDiscovered() && b.IsDiscovered()) return 1;
		return 0;
	}
	#region SAVING
	public object GetSaveObject()
	{
		List<AAudienceSaveObject> personsObjects=new List<AAudienceSaveObject>();
		foreach (var p in allPersons) personsObjects.Add(p.GetSaveObject() as AAudienceSaveObject);
		// Slots are written as IDs joined by "|", with "n" for an empty slot; only slot 0 filled
		// with person A gives "A|n|n|n|n|n".
		string slots = "";
		selectionSlots.ForEach(sl =>
		{
			slots += (sl.SelectedPerson == null) ? "n" : sl.SelectedPerson.Settings.StringID;
			slots += "|";
		});
		slots=slots.TrimEnd('|');
		return new AudienceManagerSaveObject()
		{ ReadyToCollect = qtyReadyToCollect, Persons = personsObjects, AccTime=AccummulatedTime.ToString(), SlotPersons = slots};
	}

	public void LoadFromJSONString(string saveString)
	{
		var saves = JsonUtility.FromJson<AudienceManagerSaveObject>(saveString);
		qtyReadyToCollect = saves.ReadyToCollect;
		// Time since the last exit is added so offline play counts. The next Tick converts it into
		// discoveries, clamped to MAX_PERSONS_QUEUE.
		AccummulatedTime = double.Parse(saves.AccTime)+BootGame.TimeSinceLastExit;
		foreach (var p in saves.Persons)
		{
			// Every saved ID must exist in AllPersonsById or the indexer throws, so Initialize
			// must have run first.
			AllPersonsById[p.ID].LoadFromSavableObject(p);
		}
		CheckDiscoveredPersons();

		string[] slotsPersons = saves.SlotPersons.Split('|');
		// Entry x is restored into slot x, so the saved string must hold no more entries than
		// there are slots.
		for (int x = 0; x < slotsPersons.Length; x++)
		{
			if (slotsPersons[x] != "n")
			{
				selectionSlots[x].SelectedPerson = AllPersonsById[slotsPersons[x]];
				selectionSlots[x].SelectedPerson.IsSelected = true;
			}
			else { selectionSlots[x].SelectedPerson = null; }
		}
		SortPersons();
		loaded = true;
	}
	#endregion
	private void OnDestroy()
	{
		// Clears subscribers so nothing stays attached to this destroyed manager's events.
		OnPersonSelectionStarted.RemoveAllListeners();
		OnPersonUnSelected.RemoveAllListeners();
		OnPersonSelectionFinished.RemoveAllListeners();
	}
}
