/*
 * UI row for one AAudiencePerson. Init binds the person and subscribes to AudienceManager's
 * selection events. Tick refreshes the lock state, level, skill texts and select or unselect
 * buttons. The select button starts selection for this person, or ends it if already selecting.
 * Every row hears each start event, and only the row whose person matches shows CANCEL. Init must
 * run before Tick, since Tick reads MyPerson.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OneAudience_Row : MonoBehaviour
{
    [SerializeField] private GameObject
        container_Locked,
        container_Unlocked;

    public TextMeshProUGUI
    txt_PersonName,
    txt_PersonLevel,
    txt_PersonSkillActive,
    txt_PersonSkillPassive;

    public Image imgAvatar;

    public Button 
        btnClickSelect;

    [SerializeField] private Sprite 
        sprite_Btn_Select,
        sprite_Btn_Selecting;

    [SerializeField]
    private TextMeshProUGUI
        txtSelectButton;

    public Button btnClickUnSelect;

    [SerializeField]
    private GameObject
        bgRow_Active,
        bgRow_Passive;

    [SerializeField]
    public GameObject
    bgAvatarBlocked;

    private AAudiencePerson MyPerson;

    /// <summary>
    /// True while this row's person is the one being selected; it decides whether the select button
    /// starts or finishes selection.
    /// </summary>
    private bool isSelecting = false;

    public void Init(AAudiencePerson person)
    {
        MyPerson = person;
        // The sprite is found by the asset name of the person's settings image.
        AtlasCacher.SetSpriteToUIImage(imgAvatar, MyPerson.Settings.Image.name);
        txt_PersonLevel.text = "Level " + MyPerson.Level;
        txt_PersonName.text = MyPerson.Settings.Name;

        // Listeners are added on every Init call.
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionStarted.AddListener(OnPersonSelectionStarted);
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionFinished.AddListener(OnPersonSelectionFinished);
    }

    private void OnPersonSelectionFinished()
    {
        isSelecting = false;
        txtSelectButton.text = "SELECT";
        btnClickSelect.image.sprite = sprite_Btn_Select;
    }

    private void OnDisable()
    {
        // Disabling any row ends the selection for every row listening.
        WMonoSingleton<AudienceManager>.Get().OnPersonSelectionFinished.Invoke();
    }

    private void OnPersonSelectionStarted(AAudiencePerson selectingPerson)
    {
        // Matches by reference, so only the row bound to that exact person switches to CANCEL.
        if (selectingPerson == MyPerson)
        {
            isSelecting = true;
            txtSelectButton.text = "CANCEL";
            btnClickSelect.image.sprite = sprite_Btn_Selecting;
        }
        else
        {
            isSelecting = false;
            txtSelectButton.text = "SELECT";
            btnClickSelect.image.sprite = sprite_Btn_Select;
        }
    }

    public void Tick()
    {
        // A person counts as unlocked only above level 0; locked rows skip the text and button
        // updates below.
        bool isUnlocked = MyPerson.Level > 0;
        imgAvatar.color = isUnlocked ? Color.white : new Color(0,0,0,0.3f);
        container_Locked.SetActive(!isUnlocked);
        container_Unlocked.SetActive(isUnlocked);
        
        bgAvatarBlocked.SetActive(!isUnlocked);

        if(isUnlocked)
        {
            txt_PersonLevel.text = "Level " + MyPerson.Level;

            string effdesc = MyPerson.EffectorActive.GetString(2);
            txt_PersonSkillActive.text = effdesc;

            string effdescPas = MyPerson.EffectorPassive.GetString(2);
            txt_PersonSkillPassive.text = effdescPas;

            // Select shows when the person is not selected and unselect when it is; unselect is
            // disabled while the skill is activated.
            btnClickSelect.gameObject.SetActive(!MyPerson.IsSelected);
            btnClickUnSelect.gameObject.SetActive(MyPerson.IsSelected);
            btnClickUnSelect.interactable = !MyPerson.IsSkillActivated;
            bgRow_Active.SetActive(MyPerson.IsSelected);
            bgRow_Passive.SetActive(!MyPerson.IsSelected);
        }
    }

    public void OnClickSelect()
    {
        WMonoSingleton<CircusSoundManager>.Get().PlaySFX_ButtonsAndTab();
        if (!isSelecting)
            WMonoSingleton<AudienceManager>.Get().OnPersonSelectionStarted.Invoke(MyPerson);
        else
            WMonoSingleton<AudienceManager>.Get().OnPersonSelectionFinished.Invoke();
        
    }
    public void OnClickUnSelect()
    {
        WMonoSingleton<CircusSoundManager>.Get().PlaySFX_ButtonsAndTab();
        // The event fires before IsSelected is cleared, so listeners still see the person as
        // selected.
        WMonoSingleton<AudienceManager>.Get().OnPersonUnSelected.Invoke(MyPerson);
        MyPerson.IsSelected = false;

        var analyticsData = new System.Collections.Generic.Dictionary<string, object>
        {
            { "PERSON", MyPerson.Settings.Name }
        };
        AnalyticsManager.Get().LogEvent("AUDIENCE_UNSELECTED", analyticsData);
    }
}
