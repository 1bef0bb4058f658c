/*
 * One selected-audience slot, filled in two steps. AudienceManager's selection-started event hands
 * every free, unlocked slot the pending person. Clicking a slot moves that person in, clears the
 * previous occupant's flag, logs an analytics event and fires selection-finished, which makes
 * every slot drop its pending person and redraw. Unselecting a person empties the slot that holds
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SO2;
using TMPro;

public class UISlotSelectedAudience : MonoBehaviour
{
    [SerializeField] private GameObject goBG_Empty;
    [SerializeField] private GameObject goBG_Selecting;
    [SerializeField] private GameObject goBG_Occuppied;
    [SerializeField] private Image imgAvatarSelected;
    [SerializeField] private GameObject goHandSelection;
    [SerializeField] private Image fillCooldown;
    [SerializeField] private TextMeshProUGUI txtTimer;
    [SerializeField] private GameObject go_Locked;
    [SerializeField] private TextMeshProUGUI txtLocked;

    private AudienceSelectedSlot logicSlot;
    public  AudienceSelectedSlot LogicSlot => logicSlot;

    private AAudiencePerson personToBePlaced;

    public readonly UnityEvent OnClicked = new UnityEvent();

    public void Initialize(AudienceSelectedSlot logicSlot)
    {
        this.logicSlot = logicSlot;
        SetLocked(true);
        // The pending person is cleared before drawing, so a re-init starts in the plain empty or
        // occupied state.
        personToBePlaced = null;
        UpdateGraphics();

        // Removed first, so calling Initialize again keeps one listener each.
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionStarted.RemoveListener(OnPersonSelectionStarted);
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionFinished.RemoveListener(OnPersonSelected);
        WMonoSingleton<AudienceManager>.Get().OnPersonUnSelected.RemoveListener(OnPersonUnSelected);
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionStarted.AddListener(OnPersonSelectionStarted);
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionFinished.AddListener(OnPersonSelected);
        WMonoSingleton<AudienceManager>.Get().OnPersonUnSelected.AddListener(OnPersonUnSelected);
    }

    private void OnPersonUnSelected(AAudiencePerson unselectedPerson)
    {
        // Only the slot holding that person reacts; every other slot ignores the event.
        if (logicSlot.SelectedPerson == unselectedPerson)
        {
            logicSlot.SelectedPerson = null;
            UpdateGraphics();
        }
    }

    private void OnPersonSelectionStarted(AAudiencePerson personToBePlaced)
    {
        // A slot with a running skill or a lock never takes the pending person, so it never shows
        // the selecting look.
        if (logicSlot.IsSkillActivated() || logicSlot.IsLocked) return;

        this.personToBePlaced = personToBePlaced;
        UpdateGraphics();
    }

    public void OnEnableCustom()
    {
        personToBePlaced = null;
        UpdateGraphics();
    }

    private void Update()
    {
        if (logicSlot == null) return;

        // While the skill runs, the method returns here, so the lock overlay and its text refresh
        // only when no skill is active.
        if (logicSlot.IsSkillActivated())
        {
            fillCooldown.fillAmount = logicSlot.RemainingActiveTimeRatio;
            txtTimer.text = ToolBox.SecondsToTimeMinutes(logicSlot.RemainingActiveTime);
            return;
        }
        else
        {
            fillCooldown.fillAmount = 0;
            txtTimer.text = "";
        }

        go_Locked.SetActive(logicSlot.IsLocked);

        if (logicSlot.IsLocked)
        {
            txtLocked.text = "LvL \n" + logicSlot.UnlockLevel.ToString();
        }
    }

    public void OnClick()
    {
        if (logicSlot.IsSkillActivated() || logicSlot.IsLocked) return;

        if (personToBePlaced == null)
        {
            return;
        }

        // The old occupant is unflagged before the new one is flagged, so placing the same person
        // again still leaves that person flagged.
        if (logicSlot.SelectedPerson != null) logicSlot.SelectedPerson.IsSelected = false;
        logicSlot.SelectedPerson = personToBePlaced;
        logicSlot.SelectedPerson.IsSelected = true;
        personToBePlaced = null;

        var analytic = new Dictionary<string, object>() { { "PERSON", logicSlot.SelectedPerson.Settings.Name } };
        AnalyticsManager.Get().LogEvent("AUDIENCE_SELECTED", analytic);

        // Raising this also reaches OnPersonSelected on every slot, this one included, which
        // clears the pending state and redraws.
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionFinished.Invoke();
    }

    private void OnPersonSelected()
    {
        personToBePlaced = null;
        UpdateGraphics();
    }

    public void SetLocked(bool locked)
    {
    }

    void UpdateGraphics()
    {
        bool is_placing = personToBePlaced != null;

        // An empty slot shows the selecting background and hand while a person is pending, and the
        // empty background otherwise.
        if (logicSlot.SelectedPerson == null)
        {
            imgAvatarSelected.gameObject.SetActive(false);
            goBG_Occuppied.SetActive(false);
            goBG_Empty.SetActive(!is_placing);
            goBG_Selecting.SetActive(is_placing);
            goHandSelection.SetActive(is_placing);

            return;
        }

        // An occupied slot always shows its avatar; while a person is pending, the selecting look
        // and hand replace the occupied background.
        goHandSelection.SetActive(is_placing);
        goBG_Occuppied.SetActive(!is_placing);
        goBG_Empty.SetActive(false);
        goBG_Selecting.SetActive(is_placing);
        imgAvatarSelected.gameObject.SetActive(true);

        AtlasCacher.SetSpriteToUIImage(imgAvatarSelected, logicSlot.SelectedPerson.Settings.Image.name);
    }
}
