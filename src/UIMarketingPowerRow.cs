/*
 * View for the ads marketing power. Each frame it reads the SuperBoostsManager timers and step
 * count and redraws the timer, fill bar, diamond lock and hour markers. The view-ad button is
 * disabled on click and enabled again by the manager's ad-finished event. While the row is
 * enabled, granted diamonds fly from a set point to the currency bar.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIMarketingPowerRow : MonoBehaviour
{
    [SerializeField] private UIAdPowerHourRow[] hourRows; 
    [SerializeField] private Image fillTimer;
    [SerializeField] private TextMeshProUGUI txtRemainingTime;
    [SerializeField] private GameObject goDiamondLocked;
    [SerializeField] private Transform tSpawnDiamondsPosition;
    [SerializeField] private TextMeshProUGUI txtDiamondsAmount;
    [SerializeField] private TextMeshProUGUI txtDiamondsTimer;
    [SerializeField] private Button btnViewAds;

    private void OnEnable()
    {
        // The button is enabled again on every enable, whatever happened to an ad started earlier.
        btnViewAds.interactable = true;
        WMonoSingleton<SuperBoostsManager>.Get().OnMarketingDiamondsGranted.AddListener(OnDiamondsGranted);
    }

    private void OnDisable()
    {
        WMonoSingleton<SuperBoostsManager>.Get().OnMarketingDiamondsGranted.RemoveListener(OnDiamondsGranted);
    }

    private void OnDiamondsGranted(double qty)
    {
        WMonoSingleton<CanvasCurrencyTop>.Get().ShowDiamonds(qty, tSpawnDiamondsPosition.position);
    }

    public void OnClickViewAd()
    {
        btnViewAds.interactable = false;

        // Clearing all listeners first leaves only this callback, so repeated clicks do not stack
        // re-enable handlers.
        WMonoSingleton<SuperBoostsManager>.Get().OnMarketingAdFinished.RemoveAllListeners();
        WMonoSingleton<SuperBoostsManager>.Get().OnMarketingAdFinished.AddListener(()=> {
            btnViewAds.interactable = true;
        });
        WMonoSingleton<SuperBoostsManager>.Get().DoAdsMarketingPower();
    }

    void Update()
    {
        txtRemainingTime.text = ToolBox.SecondsToTime(WMonoSingleton<SuperBoostsManager>.Get().TimerMarketingAds);
        txtDiamondsAmount.text = AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_DIAMONDS_VALUE.ToString();

        // The fill is the timer over the full span: 4 steps of 3600 s give 14400, so a timer of
        // 7200 fills half the bar.
        fillTimer.fillAmount = WMonoSingleton<SuperBoostsManager>.Get().TimerMarketingAds / (AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_MAX_STEPS * AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_TIME_EACH_VIEW);

        if (WMonoSingleton<SuperBoostsManager>.Get().GetMarketingDiamondsAvailable())
        {
            goDiamondLocked.SetActive(false);
        }
        else
        {
            goDiamondLocked.SetActive(true);
            txtDiamondsTimer.text = ToolBox.SecondsToTime(WMonoSingleton<SuperBoostsManager>.Get().TimerNextDiamonds);
        }

        int steps = WMonoSingleton<SuperBoostsManager>.Get().GetMarketingStepsDone();
        for(int i=0; i<hourRows.Length; i++)
        {
            var row = hourRows[i];
            // Row i shows as done when more than i steps are done: 2 steps mark rows 0 and 1.
            bool isDone = steps > i;
            row.SetIsDone(isDone);
        }
    }
}
