/*
 * Singleton popup that shows a description and hides it once more than two seconds have passed
 * since the last Show.
 */
using TMPro;
using UnityEngine;

public class UIAudienceSkillActivated_Notif : WMonoSingleton<UIAudienceSkillActivated_Notif>
{
    [SerializeField] private GameObject goContainer;
    [SerializeField] private TextMeshProUGUI txtDescription;
    private float timer = 0f;

    private void OnEnable()
    {
        goContainer.SetActive(false);
    }
    public void Show(string description)
    {
        // Resetting the timer gives each new message its full two seconds.
        timer = 0f;
        txtDescription.text = description;
        goContainer.SetActive(true);
    }

    private void Update()
    {
        timer += Time.deltaTime;

        if(timer > 2f)
        {
            goContainer.SetActive(false);
        }
    }
}
