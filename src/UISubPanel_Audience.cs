/*
 * Audience panel. On its first enable, a coroutine waits for the game to initialize, builds one
 * row per audience person, and binds each child slot view to the manager's slot at the same index.
 * Later enables bind the slots again and refresh the rows. Update drives the collect button, the
 * timer text and the row ticks. The collect action refreshes the rows once a newly discovered
 * person is accepted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using TMPro;
using UnityEngine.Events;

public class UISubPanel_Audience : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI txtRemainingTime;
    [SerializeField] private Button btnCollect;
    [SerializeField] private TextMeshProUGUI txtButtonCollect;

    [SerializeField] private OneAudience_Row prefabRow;
    [SerializeField] private Transform tcont_SelectedAudience;
    [SerializeField] private Transform content_Container;

    private bool inited;
    private List<OneAudience_Row> rows;
    [SerializeField] private List<UISlotSelectedAudience> allSelectedAudienceSlots;

    private AudienceManager audienceController;

    private void OnEnable()
    {
        if (inited) OnEnabledAfterInit();
        else OnFirstEnabled();
    }

    private void OnFirstEnabled()
    {
        // If the object is deactivated before the coroutine ends, inited stays false and the next
        // enable starts it again.
        inited = false;
        StartCoroutine(Initialize());
    }

    void OnEnabledAfterInit()
    {
        int indx = 0;
        allSelectedAudienceSlots.ForEach(slot =>
        {
            slot.Initialize(WMonoSingleton<AudienceManager>.Get().GetSlotAt(indx));
            indx++;
        });

        SortByUnlocked();
    }

    IEnumerator Initialize()
    {
        yield return new WaitUntil(() => GameInstance.IsInitialized());

        rows = new List<OneAudience_Row>();
        audienceController = WMonoSingleton<AudienceManager>.Get();

        foreach (var person in audienceController.allPersons)
        {
            var newRow = Instantiate(prefabRow, content_Container);
            newRow.Init(person);
            rows.Add(newRow);
        }

        int indx = 0;
        // The slot list comes from the container's children and replaces whatever the Inspector
        // list held; slot i binds to GetSlotAt(i).
        allSelectedAudienceSlots = tcont_SelectedAudience.GetComponentsInChildren<UISlotSelectedAudience>().ToList();
        allSelectedAudienceSlots.ForEach(slot =>
        {
            slot.Initialize(WMonoSingleton<AudienceManager>.Get().GetSlotAt(indx));
            indx++;
        });
        allSelectedAudienceSlots[0].SetLocked(false);
        inited = true;
    }

    public void OnCollectClick()
    {
        WMonoSingleton<AudienceManager>.Get().DiscoverAPerson();
        // The listener is added after the discovery call and removed by its own handler, so each
        // collect waits for one acceptance.
        GameEvents.OnNewAudiencePersonAccepted.AddListener(OnAudienceAccepted);
    }

    private void OnAudienceAccepted()
    {
        GameEvents.OnNewAudiencePersonAccepted.RemoveListener(OnAudienceAccepted);
        SortByUnlocked();
    }

    private void SortByUnlocked()
    {
        int i = 0;
        foreach (var person in audienceController.allPersons)
        {
            // Rows are reused by index in allPersons order, which needs the row count to still
            // equal the person count.
            rows[i].Init(person);
            i++;
        }
    }

    private void Update()
    {
        if (!inited) return;

        // Below the stage of the first slot unlock, the button stays disabled and the timer text
        // shows the unlock level instead.
        if (StagesManager.Get().MaxStage < AllGameSettings.Get()._AUDIENCE_.STAGES_UNLOCK_SLOTS[0])
        {
            txtButtonCollect.text = "Collect x" + WMonoSingleton<AudienceManager>.Get().QtyReadyToCollect.ToString();
            btnCollect.interactable = false;
            txtRemainingTime.text = "UNLOCK AT LEVEL " + AllGameSettings.Get()._AUDIENCE_.STAGES_UNLOCK_SLOTS[0];
        }
        else
        {
            txtRemainingTime.text = ToolBox.SecondsToTime(WMonoSingleton<AudienceManager>.Get().ElapseTimeNextDiscover);
            txtButtonCollect.text = "Collect x" + WMonoSingleton<AudienceManager>.Get().QtyReadyToCollect.ToString();
            btnCollect.interactable = WMonoSingleton<AudienceManager>.Get().QtyReadyToCollect > 0;
        }

        foreach (var row in rows)
            row.Tick();
    }
}
