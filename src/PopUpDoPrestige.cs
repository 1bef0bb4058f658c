/*
 * Shows how many prestige coins the player would get and enables the prestige button while
 * PrestigeManager allows it. OnEnable subscribes the click, writes the unlock-level hint and logs
 * an analytics event each time. OnDisable unsubscribes, and Update refreshes the coin text, button
 * state and hint visibility every frame.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopUpDoPrestige : PopUpLogic
{
    [SerializeField] TextMeshProUGUI txt_CoinsToReceive;
    [SerializeField] Button btnPrestige;
    [SerializeField] GameObject goLockedText;

    void OnEnable()
    {
        btnPrestige.onClick.AddListener(this.OnPrestigeClick);
        // F0 prints the unlock level with no decimals, so a setting of 50 reads "REACH LEVEL 50 TO
        // UNLOCK PRESTIGE".
        this.goLockedText.GetComponent<TextMeshProUGUI>().text = "REACH LEVEL " + AllGameSettings.Get()._GENERAL_.PRESTIGE_UNLOCK_LEVEL.ToString("F0") + " TO UNLOCK PRESTIGE";

        AnalyticsManager.Get().LogEvent(EAnalyticsEvent.OPEN_POPUP_PRESTIGE);
    }

    void OnDisable()
    {
        btnPrestige.onClick.RemoveListener(this.OnPrestigeClick);
    }

    public override void OnInit(Dictionary<string, object> data)
    {
    }

    void OnPrestigeClick()
    {
        PrestigeManager.Get().DoPrestige();
    }

    void Update()
    {
        HugeNumber coinsToReceive = PrestigeManager.Get().CalculateCurrentCoins();

        txt_CoinsToReceive.text = coinsToReceive.ToString(2);

        btnPrestige.interactable = PrestigeManager.Get().CanPrestige();

        this.goLockedText.SetActive(!PrestigeManager.Get().CanPrestige());
    }
}
