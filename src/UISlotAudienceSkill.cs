/*
 * Skill button for one audience slot, bound to an AudienceSelectedSlot that receives a
 * back-reference to this view. Tick is driven from outside rather than by Update, and it redraws
 * the button, the cooldown text, the selected person's image and the lock overlay. A click on an
 * unlocked slot holding a person starts the skill and shows a notification with its duration and
 * effect.
 */
using SO2;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UISlotAudienceSkill : MonoBehaviour
{
    [SerializeField] private GameObject goBG_Empty;
    [SerializeField] private GameObject goBG_ReadyToUse;
    [SerializeField] private GameObject goBG_Activated;
    [SerializeField] private GameObject goImageHand;
    [SerializeField] private Image imgAvatarSelected;
    [SerializeField] private Button btnActivateSkill;
    [SerializeField] private TextMeshProUGUI txtCooldownTimer;
    [SerializeField] private GameObject go_Locked;
    [SerializeField] private TextMeshProUGUI txtLocked;
    [SerializeField] private Image fillCooldown;

    private AudienceSelectedSlot logicSlot;
    public AudienceSelectedSlot LogicSlot => logicSlot;


    public void Initialize(AudienceSelectedSlot logicSlot)
    {
        this.logicSlot = logicSlot;
        int indexOfLogic = logicSlot.index;
        logicSlot.skillSlot = this;
    }

    public void Tick()
    {
        bool is_activated_skill = logicSlot.IsSkillActivated();
        btnActivateSkill.interactable = !is_activated_skill;
        txtCooldownTimer.text = is_activated_skill ? ToolBox.SecondsToTimeMinutes(logicSlot.RemainingActiveTime) : "";

        if (logicSlot.SelectedPerson != null)
        {
            fillCooldown.sprite = logicSlot.SelectedPerson.Settings.Image;
            imgAvatarSelected.sprite = logicSlot.SelectedPerson.Settings.Image;
            // With a person chosen, the hand and the cooldown fill show while the skill waits, and
            // the avatar shows while it runs.
            goImageHand.SetActive(!is_activated_skill);
            fillCooldown.gameObject.SetActive(!is_activated_skill);
            imgAvatarSelected.gameObject.SetActive(is_activated_skill);
        }
        else
        {
            fillCooldown.gameObject.SetActive(false);
            imgAvatarSelected.gameObject.SetActive(false);
            goImageHand.SetActive(false);
        }

        go_Locked.SetActive(logicSlot.IsLocked);

        if (logicSlot.IsLocked)
        {
            txtLocked.text = "LvL \n" + logicSlot.UnlockLevel.ToString();
            // The lock branch comes last, so it hides the hand even when a person is selected.
            goImageHand.SetActive(false);
        }
    }

    public void OnClick()
    {
        // Activation state is not checked here; Tick makes the button non-interactable while the
        // skill runs.
        if (logicSlot.SelectedPerson != null && !logicSlot.IsLocked)
        {
            logicSlot.ActivateSkill();

            string msg = "<color=green>(" + logicSlot.TotalActiveTime + ") secs: </color><color=white>" + logicSlot.SelectedPerson.EffectorActive.GetString(2) + "</color>";
            WMonoSingleton<UIAudienceSkillActivated_Notif>.Get().Show(msg);
        }
    }
}
