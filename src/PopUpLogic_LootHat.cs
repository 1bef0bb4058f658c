/*
 * Reward popup for the loot hat. The accept button unlocks after half a second. Accepting logs
 * analytics with the max stage, grants 5 diamonds and shows them from a spawn point; one second
 * later the popup raises OnLootHatFinished and closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUpLogic_LootHat : PopUpLogic
{
    [SerializeField] 
    private Button btnAccept;

    [SerializeField]
    private GameObject goReward;
    
    [SerializeField]
    private Transform tPositionDiamondsSpawn;
    
    public override void OnInit(Dictionary<string, object> data)
    {
        btnAccept.interactable = false;
        
        goReward.SetActive(true);
        
        // Invoke finds EnableCloseButton by its name as a string, so renaming the method silently
        // breaks the delay.
        Invoke("EnableCloseButton", 0.5f);
    }

    void EnableCloseButton()
    {
        btnAccept.interactable = true;
    }
    
    public void OnClickRewardAccepted()
    {
        Dictionary<string, object> res = new Dictionary<string, object>() {
            { "STAGE", StagesManager.Get().MaxStage}
        };
        AnalyticsManager.Get().LogEvent("LOOTHAT_REWARD_GOT", res);
        
        goReward.SetActive(false);
        
        PlayerFinances.Get().AddDiamonds(5);
        CanvasCurrencyTop.Get().ShowDiamonds(5, tPositionDiamondsSpawn.position);

        Invoke("DoClose", 1f);
    }

    void DoClose()
    {
        GameEvents.OnLootHatFinished.Invoke();
        OnClose.Invoke();
    }
}
