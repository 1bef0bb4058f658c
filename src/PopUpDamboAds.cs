/*
 * Offers a reward for watching an ad, chosen by the DamboSelectedReward passed under "rewardType".
 * OnInit shows the matching offer panel and fixes the amount: money is the current stage's gold
 * times a random multiplier and two effector values, and diamonds are a random amount between
 * configured bounds. Accepting logs, claims the ad manager's OnAdWatched event and plays a reward
 * video. A successful ad swaps the accept and reject buttons for a finish button, whose click
 * grants the stored amount and closes. Rejecting logs and closes without an ad.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DamboSelectedReward
{
    /// <summary>
    /// Read by PopUpDamboAds.OnInit from the "rewardType" entry of the popup data.
    /// </summary>
    public EDamboRewardType rewardType = default;
}

public class PopUpDamboAds : PopUpLogic  {

    [SerializeField] GameObject goOfferDiamonds;
    [SerializeField] GameObject goOfferMoney;

    [SerializeField] TextMeshProUGUI txtRewardValue_Diamonds;
    [SerializeField] TextMeshProUGUI txtRewardValue_Money;

    [SerializeField] GameObject goBtn_AcceptOffer;
    [SerializeField] GameObject goBtn_RejectOffer;
    [SerializeField] GameObject goBtn_FinishOffer;

    EDamboRewardType rewardType;
    /// <summary>
    /// Holds gold for ADS_MONEY and the diamond count for ADS_DIAMONDS; fixed in OnInit, so the
    /// amount granted equals the amount displayed.
    /// </summary>
    HugeNumber rewardValue;

    public override void OnInit(Dictionary<string, object> data)
    {
        // The data must contain "rewardType" holding a DamboSelectedReward; a missing key throws,
        // and any other object casts to null and fails here.
        this.rewardType = (data["rewardType"] as DamboSelectedReward).rewardType;

        goOfferDiamonds.SetActive(this.rewardType == EDamboRewardType.ADS_DIAMONDS);
        goOfferMoney.SetActive(this.rewardType == EDamboRewardType.ADS_MONEY);

        // Any other reward type hides both offer panels and leaves rewardValue as it was.
        switch (this.rewardType)
        {
            case EDamboRewardType.ADS_MONEY:
                float minMultiplier = AllGameSettings.Get()._DAMBOS_.ADS_MONEY_MULT_MIN;
                float maxMultiplier = AllGameSettings.Get()._DAMBOS_.ADS_MONEY_MULT_MAX;
                // Example: 1,000 gold for the sub-stage and multipliers from 2 to 3 give 2,000 to
                // 3,000; effector values of 1.5 and 2 then turn 2,500 into 7,500.
                HugeNumber rewardValue = StagesManager.Get().CalculateGoldForSubStage(StagesManager.Get().CurrentStage) * Random.Range(minMultiplier, maxMultiplier);
                rewardValue *= EffectorsController.Get().GetValue(EEffectorMathsType.AllGold);
                rewardValue *= EffectorsController.Get().GetValue(EEffectorMathsType.DamboGoldPower);

                this.rewardValue = rewardValue;
                this.txtRewardValue_Money.text = this.rewardValue.ToString(2);
                break;

            case EDamboRewardType.ADS_DIAMONDS:
                var diamondsValue = Random.Range(AllGameSettings.Get()._DAMBOS_.AD_DIAMONDS_MIN, AllGameSettings.Get()._DAMBOS_.AD_DIAMONDS_MAX);

                // The diamond count converts implicitly into the same HugeNumber field used for
                // money.
                this.rewardValue = diamondsValue;

                this.txtRewardValue_Diamonds.text = this.rewardValue.ToString(2);
                break;
        }

        // Each open starts in the offer state; only a successful OnAdWatched shows the finish
        // button.
        goBtn_AcceptOffer.SetActive(true);
        goBtn_RejectOffer.SetActive(true);
        goBtn_FinishOffer.SetActive(false);
    }

    public void OnCancel()
    {
        //Registration of GameAnalytics
        Dictionary<string, object> dicParameters = new Dictionary<string, object>();
        dicParameters.Add(EAnalyticsParam.ADS_TYPE, this.rewardType.ToString());
        AnalyticsManager.Get().LogEvent(EAnalyticsEvent.DAMBO_ADS_REJECTED, dicParameters);
        OnClose.Invoke();
    }

    public void OnAcceptClick()
    {
        //Registration of GameAnalytics
        Dictionary<string, object> dicParameters = new Dictionary<string, object>();
        dicParameters.Add(EAnalyticsParam.ADS_TYPE, this.rewardType.ToString());
        AnalyticsManager.Get().LogEvent(EAnalyticsEvent.DAMBO_ADS_ACCEPTED, dicParameters);

        // RemoveAllListeners clears whatever earlier clicks or other popups left on the shared
        // event, so only this popup reacts to the ad result and repeated accept clicks do not
        // stack listeners.
        AdsManager.Get().OnAdWatched.RemoveAllListeners();
        AdsManager.Get().OnAdWatched.AddListener(OnAdWatched);
        AdsManager.Get().ShowRewardVideo();
    }

    void OnAdWatched(bool adOk)
    {
        // The finish button shows only after a watched ad; after a failed one the offer stays.
        if (!adOk) return;
        this.goBtn_AcceptOffer.SetActive(false);
        this.goBtn_RejectOffer.SetActive(false);
        this.goBtn_FinishOffer.SetActive(true);
    }

    public void OnClicked_AcceptGif()
    {
        switch (this.rewardType)
        {
            case EDamboRewardType.ADS_MONEY:
                PlayerFinances.Get().AddMoney(this.rewardValue);
                break;

            case EDamboRewardType.ADS_DIAMONDS:
                // Diamonds are granted as a double, and the currency bar animates them from the
                // position of the diamond value text.
                PlayerFinances.Get().AddDiamonds(this.rewardValue.ToDouble());

                CanvasCurrencyTop.Get().ShowDiamonds(this.rewardValue.ToDouble(), this.txtRewardValue_Diamonds.transform.position);
                break;
        }

        // OnClose makes APopUp hide this popup and destroy it a frame later.
        OnClose.Invoke();
    }

}
