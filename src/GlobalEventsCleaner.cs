/// <summary>
/// Static helper that calls RemoveAllListeners on the events it names in GameEvents, GlobalRequests
/// and OnLineEvents, dropping listeners added at runtime through AddListener. Those events are
/// static readonly objects that outlive any scene, so listeners from destroyed objects would
/// otherwise stay subscribed and run on the next invoke. Events not named here, such as
/// OnDamboClicked, OnGiftReceived and the OnAchievementReached delegate, keep their listeners. The
/// helper holds no state, so it can be called at any time, and listeners added afterwards work as
/// usual.
/// </summary>
public class GlobalEventsCleaner
{
    static public void CleanAllEvents()
    {
        GameEvents.GameInstanceInitialized.RemoveAllListeners();
        GameEvents.GameLoaded.RemoveAllListeners();
        GameEvents.OnNewAudiencePersonAccepted.RemoveAllListeners();
        GameEvents.FatClownStarted.RemoveAllListeners();
        GameEvents.OnWorldFinished.RemoveAllListeners();
        GameEvents.TimmyUnlocked.RemoveAllListeners();
        GameEvents.OnPlayerTap.RemoveAllListeners();
        GameEvents.OnPlayerTapUp.RemoveAllListeners();
        GameEvents.OnTapFoodLaunched.RemoveAllListeners();
        GameEvents.GoldSpawn.RemoveAllListeners();
        GameEvents.ShowOfflinePopUp.RemoveAllListeners();
        GameEvents.OnToyDiscovered.RemoveAllListeners();
        GameEvents.OnToyBoxOpened.RemoveAllListeners();
        GameEvents.OnBossStarted.RemoveAllListeners();
        GameEvents.OnBossDefeated.RemoveAllListeners();
        
        GameEvents.OnGoBossClicked.RemoveAllListeners();
        GameEvents.OnBossCancelClicked.RemoveAllListeners();

        GameEvents.OnBossFailed.RemoveAllListeners();
        GameEvents.OnClownKilled.RemoveAllListeners();
        GameEvents.OfflineCalculated.RemoveAllListeners();
        
        GameEvents.OnDebugNotificationRequest.RemoveAllListeners();
        
        GameEvents.OnLootHatAppears.RemoveAllListeners();
        GameEvents.OnLootHatFinished.RemoveAllListeners();

        GlobalRequests.KillCurrentClown.RemoveAllListeners();
        GlobalRequests.AddStage.RemoveAllListeners();
        GlobalRequests.JumpNextWorld.RemoveAllListeners();
        
        OnLineEvents.SaveAllData.RemoveAllListeners();
        OnLineEvents.SaveDataForKey.RemoveAllListeners();
        
        OnLineEvents.LogInfo.RemoveAllListeners();
        OnLineEvents.DoRemoteCall.RemoveAllListeners();
    }
}
