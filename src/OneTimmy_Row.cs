/*
 * Drives one row of the Timmies list. InitWithActor binds an actor and its controller and
 * subscribes to its boosts. The panel then calls Tick every frame to switch the row between an
 * unowned state with a Buy button and an owned state showing upgrade cost, power and boost
 * progress. Each boost shows a brief scale-in badge with its multiplier.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OneTimmy_Row : MonoBehaviour, INotNullFieldsCheckeable
{
    public TextMeshProUGUI txt_TimmyName;
    public TextMeshProUGUI txt_TimmyLevel;
    public TextMeshProUGUI txt_CurrentCostUpgrade;
    public TextMeshProUGUI txt_CurrentCostBuy;
    public TextMeshProUGUI txt_CurrentPower;
    public Image imgFill_BoostRatio;
    public Button btn_Upgrade;
    public Button btn_Buy;
    public TextMeshProUGUI btn_Upgrade_Text;
    public Image imgAvatar;
    public OneTimmyActor MyTimmyActor;
    public GameObject container;
    public Transform container_NotifBoost;
    public TextMeshProUGUI txt_BoostAmount;
    [SerializeField] private GameObject goNewNotif;

    /// <summary>
    /// Cached from the actor in InitWithActor, so InitWithActor must run before Tick or any boost
    /// event.
    /// </summary>
    private OneTimmyController controller;

    private void OnEnable()
    {
        AssertFieldsOnEnable();
    }

    public void AssertFieldsOnEnable()
    {
    }

    public void InitWithActor(OneTimmyActor actor, TimmiesManager _timmiesManager, PlayerFinances _finances)
    {
        MyTimmyActor = actor;
        controller = MyTimmyActor.Controller;

        txt_TimmyName.text = actor.Settings.IDName;
        txt_TimmyLevel.text = "Lvl " + MyTimmyActor.Controller.CurrentValues.Level.ToString(2);
        AtlasCacher.SetSpriteToUIImage(imgAvatar, actor.Settings.IDName + "_0");

        // The badge object stays active but is scaled to zero, so it is hidden until the boost
        // tween scales it up.
        container_NotifBoost.gameObject.SetActive(true);
        container_NotifBoost.localScale = Vector3.zero;
        controller.OnBoostDone += OnBoostDone;
    }

    public void OnClick_Buy()
    {
        MyTimmyActor.Buy();
        // The level text is refreshed here because Tick never writes it for owned actors.
        txt_TimmyLevel.text = "Lvl " + MyTimmyActor.Controller.CurrentValues.Level.ToString(2);
    }

    public void Tick()
    {
        HugeNumber cost = controller.CurrentValues.PurchaseCost;

        // Level zero means the actor is unowned. An undiscovered row deactivates itself, but the
        // panel keeps ticking it, so it reappears once the actor is discovered.
        if (MyTimmyActor.Controller.CurrentValues.Level.IsZero())
        {
            bool discovered = MyTimmyActor.Controller.IsDiscovered;

            gameObject.SetActive(discovered);
            container.SetActive(discovered);

            //==Show buy / upgrade buttons==//
            btn_Upgrade.gameObject.SetActive(false);
            btn_Buy.gameObject.SetActive(true);

            //==If it's been discovered==//
            if (discovered)
            {
                // Buy is enabled when money is at least the purchase cost, so an exact balance
                // counts.
                btn_Buy.interactable = PlayerFinances.Get().Money.BiggerOrEqualsThan(cost);
                // The 'new' badge shows only for an actor that was never purchased and that the
                // player can already afford.
                goNewNotif.SetActive(controller.TimesPurchased == 0 && btn_Buy.interactable);

                txt_CurrentCostBuy.text = controller.CurrentValues.PurchaseCost.ToString(2);
                txt_CurrentPower.text = "";
                txt_TimmyLevel.text = "";
            }

        }
        else
        {
            gameObject.SetActive(true);
            container.SetActive(true);

            //==Show buy / upgrade buttons==//
            btn_Upgrade.gameObject.SetActive(true);
            btn_Buy.gameObject.SetActive(false);

            btn_Upgrade_Text.text = "LvlUp x" + controller.BuyQty.ToString(2);
            txt_CurrentCostUpgrade.text = cost.ToString(2);
            btn_Upgrade.interactable = PlayerFinances.Get().Money.BiggerOrEqualsThan(cost);


            // Only auto-launch controllers provide a damage percentage, so they get the SPS line
            // with a percentage and all others get SPT.
            OneTimmyController_AutoLaunch currentAutolauncher = MyTimmyActor.Controller as OneTimmyController_AutoLaunch;

            //==For Launcher Timmies==//
            if (currentAutolauncher != null)
            {
                string displayDmgPercentage = "";
                // The percentage is clamped for display: below 1 shows '<1' and above 99 shows
                // '>99'. Anything between is rounded to a whole number, e.g. 42.6 shows '43'.
                if (currentAutolauncher.dmgPercentage < 1f) displayDmgPercentage = "<1";
                else if (currentAutolauncher.dmgPercentage > 99f) displayDmgPercentage = ">99";
                else displayDmgPercentage = currentAutolauncher.dmgPercentage.ToString("F0");

                txt_CurrentPower.text = "<color=white>SPS:</color> <color=#00ECFF>" + controller.CurrentValues.Damage.ToString(2) + "</color><color=white> (%" + displayDmgPercentage + ")</color>";
            }
            else
            {
                txt_CurrentPower.text = "<color=white>SPT:</color> <color=#00ECFF>" + controller.CurrentValues.Damage.ToString(2) + "</color>";
            }

            imgFill_BoostRatio.fillAmount = controller.CurrentValues.BoostRatio;
        }

    }

    private void OnBoostDone(double boostAmount)
    {
        // A pop-up still waiting to collapse is replaced by this one.
        StopAllCoroutines();
        StartCoroutine(DoBoostNotificationEffect((HugeNumber)boostAmount));
    }

    private IEnumerator DoBoostNotificationEffect(HugeNumber boostAmount)
    {
        // Kills any running tween and restarts from a collapsed Y scale, so repeated boosts don't
        // stack animations.
        container_NotifBoost.DOKill();
        container_NotifBoost.localScale = new Vector3(1, 0, 1);
        txt_BoostAmount.text = "x" + boostAmount.ToString(2);
        container_NotifBoost.DOScaleY(1, 0.15f);

        // After one second the badge snaps back to zero Y scale with no closing tween.
        yield return new WaitForSeconds(1f);
        container_NotifBoost.localScale = new Vector3(1, 0, 1);
    }

    public void OnClick_ViewDetails()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("timmyToShow", MyTimmyActor.Controller);
        PopUpsManager.Get().Show(EPopUp_Type.ArtistDetails, data);
    }
}
