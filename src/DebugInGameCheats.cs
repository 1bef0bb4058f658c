/*
 * Keyboard and inspector shortcuts for testing. Update checks single key presses each frame. Each
 * key saves the game, adds currency, levels up launchers, opens popups, kills the current clown,
 * advances stages or calls dambos.
 */
using System.Collections.Generic;
using System.ComponentModel;

using UnityEngine;
using Sirenix.OdinInspector;

public class DebugInGameCheats : MonoBehaviour {
    
    void Update()
    {
        if (Input.GetKeyDown (KeyCode.S)) {
            GameInstance.Get().SaveGame.Save();
        }
        
        if (Input.GetKeyDown (KeyCode.T)) {
            AddCrazyMoney();
        }
        
        if (Input.GetKeyDown (KeyCode.L)) {
            AddPrestigeCoins();
        }

        if (Input.GetKeyDown (KeyCode.K)) {
            BuyAllTimmies();
        }

        if (Input.GetKeyDown (KeyCode.P)) {
            // The null is cast so the call uses the dictionary-parameter overload of Show.
            PopUpsManager.Get().Show(EPopUp_Type.Abstract,(Dictionary<string, object>)null);
        }

        if (Input.GetKeyDown (KeyCode.A)) {
            PopUpsManager.Get().Show(EPopUp_Type.AchievementsList,(Dictionary<string, object>)null);
        }
        
        if (Input.GetKeyDown (KeyCode.X)) {

            // The prestige popup gets the game instance under the "gameInstance" key.
            var customParams = new Dictionary<string, object>()
            {
                {"gameInstance", GameInstance.Get() },
            };
            
            PopUpsManager.Get().Show(EPopUp_Type.Prestige,customParams);
        }
        
        if (Input.GetKeyDown (KeyCode.Keypad1)) {
            // FatClownActor listens to this request and fills the clown at once.
            GlobalRequests.KillCurrentClown.Invoke();
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            // Advances one stage. The true flag is passed through to IncreaseStages.
            GameInstance.Get().ManagerStages.IncreaseStages(1, true);
        }
        
        if (Input.GetKeyDown (KeyCode.D)) {
            DambosManager.Get().CallDambos();
        }
    }
    

    [CategoryAttribute("Cheats")]
    public static void AddPrestigeCoins()
    {
        // Adds ten times the balance plus one. For example, 0 becomes 10, and 10 becomes 10 + 110
        // = 120.
        PlayerFinances.Get().PrestigeCoins = PlayerFinances.Get().PrestigeCoins + (PlayerFinances.Get().PrestigeCoins + 1)*10d;
    }
    
    [CategoryAttribute("Cheats")]
    public static void AddCrazyMoney()
    {
        // Adds ten times the balance plus one, so the increase works even from a zero balance.
        PlayerFinances.Get().AddMoney((PlayerFinances.Get().Money+1)*10d);
    }

    [CategoryAttribute("Cheats")]
    public static void BuyAllTimmies()
    {
        // Raises the level of every timmy actor in LaunchTimmyActorsBySettings by one.
        foreach(var oneTimmyActor in GameInstance.Get().ManagerTimmies.LaunchTimmyActorsBySettings.Values)
        {
            oneTimmyActor.Controller.CurrentValues.Level = oneTimmyActor.Controller.CurrentValues.Level+1;
        }
    }

    [CategoryAttribute("Cheats")]
    public void CallDambos()
    {
        DambosManager.Get().CallDambos();
    }
    
    
    [CategoryAttribute("TestUIs")]
    public void ShowLeftNotification()
    {
        GameEvents.OnGiftReceived.Invoke();
    }
    
}
