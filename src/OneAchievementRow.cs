/*
 * Shows one achievement as a list row and drives it every frame: Update ticks the achievement,
 * then refreshes the collect button, progress bar and texts from its state. Init must run before
 * the first Update, since Update dereferences the stored achievement. Collecting starts a
 * one-second button lockout, hands the diamond spawn point to the achievement and logs an
 * analytics event with its ID and step.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OneAchievementRow : MonoBehaviour
{
    private OneAchievement myAchievement;
    public Button btnCollect;
    public GameObject goCompleted;
    public Image icon;
    public TextMeshProUGUI txtDescription;
    public TextMeshProUGUI txtProgress;
    public UIProgressBar progressFill;
    public TextMeshProUGUI txtDiamondsAmount;
    [SerializeField] Transform tDiamondsSpawnPosition;

    /// <summary>
    /// Seconds left before the collect button may be enabled again; it keeps falling below zero
    /// between clicks, which the &lt;= 0 check allows.
    /// </summary>
    float timerBlockButton = 0;

    public void Init(OneAchievement ach)
    {
        this.myAchievement = ach;
    }

    public void OnClickCollect()
    {
        // The lockout is set before collecting, so the button is disabled on the next Update even
        // if CanCollect stays true.
        timerBlockButton = 1.0f;

        myAchievement.OnCollectReward(this.tDiamondsSpawnPosition.position);

        //Registration of GameAnalytics
        Dictionary<string, object> dicParameters = new Dictionary<string, object>();
        dicParameters.Add("ID", this.myAchievement.Data.ID);
        dicParameters.Add("Step", this.myAchievement.StepsDone);
        AnalyticsManager.Get().LogEvent(EAnalyticsEvent.ACHIEVEMENT_COLLECTED, dicParameters);
    }

    private void Update()
    {
        timerBlockButton -= Time.deltaTime;
        // Example: after a click sets 1.0, at about 0.0167 s per frame the button unlocks after
        // roughly 60 frames, and only if CanCollect still holds.
        btnCollect.interactable = myAchievement.CanCollect() && timerBlockButton <= 0;

        // Tick runs before Completed is read, so the branch below uses the state after this
        // frame's update.
        myAchievement.Tick();

        if( myAchievement.Completed)
        {
            txtDescription.text = "";
            progressFill.SetRatio(1.0f);
            goCompleted.SetActive(true);
            btnCollect.gameObject.SetActive(false);
        }
        else
        {
            goCompleted.SetActive(false);
            btnCollect.gameObject.SetActive(true);
            string current = myAchievement.CurrentValue.ToString(2);
            string goal = myAchievement.CurrentGoal.ToString(2);

            this.progressFill.SetRatio(myAchievement.CompletionRatio);
            this.txtProgress.text = current + " / " + goal;
            // The same goal string shown after the slash replaces every * in the description text.
            this.txtDescription.text = myAchievement.Data.Description.Replace("*", goal);
            this.txtDiamondsAmount.text = myAchievement.CurrentDiamondsReward.ToString();
        }
    }

}
