/*
 * Shows dialog tutorials. Each has an avatar that slides in, text lines the player steps through
 * with a continue button, and a scene object with the tutorial's name shown alongside. Definitions
 * come from a JSON asset, while avatars and tutorial objects are children of two containers
 * matched by GameObject name. IDs of finished tutorials are kept in PlayerPrefs as one '#'-joined
 * string, so each is shown once unless forced. Initialize must run before ShowTutorial, and only
 * one tutorial runs at a time unless forced.
 */
using System.Linq;
using DG.Tweening;
using Sirenix.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class TutorialsManager : WMonoSingleton<TutorialsManager>
{
    #region Inspector

    /// <summary>
    /// Raised by OnClickContinue; the routine attaches a listener to it for each dialog line.
    /// </summary>
    private readonly UnityEvent onContinueClicked = new UnityEvent();

    private const float AVATAR_APPEAR_TIME = 1f;
    private const float AVATAR_DISAPPEAR_TIME = 0.2f;

    private DataTutorials data;
    [SerializeField] private GameObject goContainer;
    [SerializeField] private Transform tAvatarRef_Left;
    [SerializeField] private Transform tAvatarRef_Right;
    [SerializeField] private TextMeshProUGUI txtDialogTutorial;
    [SerializeField] private GameObject goOverlayBG;
    [SerializeField] private GameObject goDialog;
    [SerializeField] private GameObject tutorialByNameContainer;
    [SerializeField] private GameObject tutorialAvatarsContainer;

    [SerializeField] private TextAsset jsonConfigTutorial;

    #endregion

    private System.Collections.Generic.Dictionary<string, OneDataTutorial> tutorialsByID;
    private System.Collections.Generic.Dictionary<string, GameObject> avatarsByID;

    private System.Collections.Generic.List<string> tutorialsShown;

    private bool isShowing;

    public void Initialize()
    {
        goContainer.SetActive(false);
        
        data = JsonUtility.FromJson<DataTutorials>(jsonConfigTutorial.text);

        tutorialsByID = new System.Collections.Generic.Dictionary<string, OneDataTutorial>();

        // An empty stored string splits into a single empty entry, which matches no real ID.
        tutorialsShown = PlayerPrefs.GetString("tutorials", "").Split('#').ToList();

        foreach (var tut in data.allTutorials)
        {
            tutorialsByID.Add(tut.ID, tut);
            // Tutorial IDs must be unique, since Dictionary.Add throws on a repeat.
            tut.AlreadyShown = tutorialsShown.Contains(tut.ID);
        }
        
        for (int i = 0; i < tutorialByNameContainer.transform.childCount; i++)
        {
            var go = tutorialByNameContainer.transform.GetChild(i).gameObject;
            // Children whose names match no tutorial are ignored.
            if (tutorialsByID.ContainsKey(go.name))
            {
                tutorialsByID[go.name].GameObjectContainer = go;
            }
        }
        
        avatarsByID = new System.Collections.Generic.Dictionary<string, GameObject>();
        for (int i = 0; i < tutorialAvatarsContainer.transform.childCount; i++)
        {
            var go = tutorialAvatarsContainer.transform.GetChild(i).gameObject;
            // Avatar child names must be unique, or Add throws.
            avatarsByID.Add(go.name, go);
        }

        HideAll();
    }

    private void HideAll()
    {
        goContainer.SetActive(false);
        goOverlayBG.SetActive(false);
        goDialog.SetActive(false);
        for (int i = 0; i < tutorialByNameContainer.transform.childCount; i++)
        {
            tutorialByNameContainer.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < tutorialAvatarsContainer.transform.childCount; i++)
        {
            tutorialAvatarsContainer.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ShowTutorial(string id, bool force =  false)
    {
        if (!force)
        {
            // force bypasses both checks, so a forced call can start a second routine while one is
            // already running.
            if (tutorialsShown.Contains(id) || isShowing)
                return;
        }

        isShowing = true;
        StartCoroutine(ShowTutorial_Routine(id));
    }

    private System.Collections.IEnumerator ShowTutorial_Routine(string id)
    {
        goContainer.SetActive(true);
        goOverlayBG.SetActive(true);
        goDialog.SetActive(true);
        txtDialogTutorial.text = "";

        var dataTutorial = tutorialsByID[id];


        GameObject selectedAvatar = null;
        avatarsByID.ForEach((kvp) =>
        {
            kvp.Value.SetActive(false);
            // Every avatar is hidden, and the one named by AvatarID is kept. If none match,
            // selectedAvatar stays null and the SetActive below throws.
            if (kvp.Key == dataTutorial.AvatarID)
            {
                selectedAvatar = kvp.Value;
            }
        });
        
        for (int i = 0; i < tutorialByNameContainer.transform.childCount; i++)
        {
            var go = tutorialByNameContainer.transform.GetChild(i).gameObject;
            go.SetActive(go.name == id);
        }

        selectedAvatar.SetActive(true);
        selectedAvatar.transform.position = tAvatarRef_Left.position;
        selectedAvatar.transform.DOMove(tAvatarRef_Right.position, AVATAR_APPEAR_TIME);
        
        // This wait matches the tween time, so the text starts once the avatar has arrived.
        yield return new WaitForSeconds(AVATAR_APPEAR_TIME);

        for (int i = 0; i < dataTutorial.Lines.Length; i++)
        {
            txtDialogTutorial.text = dataTutorial.Lines[i];

            // Each line gets a fresh flag and listener, cleared after the click, so one click
            // advances exactly one line.
            bool continueClicked = false;
            onContinueClicked.AddListener(() =>
            {
                continueClicked = true;
            });
            yield return new WaitUntil (() => continueClicked);
            onContinueClicked.RemoveAllListeners();
        }

        goDialog.SetActive(false);
        
        for (int i = 0; i < tutorialByNameContainer.transform.childCount; i++)
        {
            tutorialByNameContainer.transform.GetChild(i).gameObject.SetActive(false);
        }

        selectedAvatar.transform.DOMove(tAvatarRef_Left.position, AVATAR_DISAPPEAR_TIME);
        yield return new WaitForSeconds(AVATAR_DISAPPEAR_TIME);
        
        goOverlayBG.SetActive(false);

        // Cleared only after the slide-out wait, so ShowTutorial refuses new tutorials until then.
        isShowing = false;
        
        // A forced replay appends the ID again, and the duplicates do not affect Contains.
        tutorialsShown.Add(id);
        
        SaveShown();

    }

    public void OnClickContinue()
    {
        onContinueClicked.Invoke();
    }

    private void SaveShown()
    {
        // Saved after each tutorial, in the same format Initialize splits.
        PlayerPrefs.SetString("tutorials", string.Join("#", tutorialsShown));
    }
}
