/*
 * Global static event hub: each field is a shared UnityEvent or delegate that any code can
 * subscribe to or invoke, so publishers and listeners never reference each other. The readonly
 * fields keep the same event objects for the whole run, so listeners stay until removed;
 * GlobalEventsCleaner clears many of them. Typed events carry payloads, such as a HugeNumber for
 * GoldSpawn or an AToy for OnToyDiscovered.
 */
using UnityEngine.Events;

public class GameEvents
{
    public delegate void VoidDelegate();
    
    /// <summary>
    /// Nested event type that pairs a notification kind with an Action; OnDebugNotificationRequest
    /// uses it.
    /// </summary>
    public class UnityEvent_LeftNotifType : UnityEvent<ELeftNotificationType, System.Action>
    {}
    
    public static readonly UnityEvent GameInstanceInitialized = new UnityEvent();
    public static readonly UnityEvent GameLoaded = new UnityEvent();
    
    public static readonly UnityEventBool OfflineCalculated = new UnityEventBool();
   
    public static readonly UnityEventShowOfflinePopUp ShowOfflinePopUp = new UnityEventShowOfflinePopUp();
   
    public static readonly UnityEvent OnNewAudiencePersonAccepted = new UnityEvent();
    public static readonly UnityEvent OnPlayerTap = new UnityEvent();
    
    public static readonly UnityEvent OnPlayerTapUp = new UnityEvent();
    
    public static readonly UnityEvent OnTapFoodLaunched = new UnityEvent();
  
    public static readonly UnityEvent FatClownStarted = new UnityEvent();
    public static readonly UnityEvent OnWorldFinished = new UnityEvent();
    
    public static readonly UnityEventOneTimmy TimmyUnlocked = new UnityEventOneTimmy();
    public static readonly UnityEventHugeNumber GoldSpawn = new UnityEventHugeNumber();
   
    public static readonly UnityEventToy OnToyDiscovered = new UnityEventToy();
    public static readonly UnityEvent OnToyBoxOpened = new UnityEvent();
    
    /// <summary>
    /// A plain delegate rather than a UnityEvent. Its empty default lets callers invoke it without
    /// a null check, and because it is not readonly, assigning to it replaces every handler.
    /// </summary>
    public static VoidDelegate OnAchievementReached = () => { };

    public static readonly UnityEventClownKilled OnClownKilled = new UnityEventClownKilled();

    public static readonly UnityEvent OnDamboClicked = new UnityEvent();
    
    public static readonly UnityEvent OnBossStarted = new UnityEvent();
    public static readonly UnityEvent OnBossDefeated = new UnityEvent();
    public static readonly UnityEvent OnGoBossClicked = new UnityEvent();
    public static readonly UnityEvent OnBossCancelClicked = new UnityEvent();
    public static readonly UnityEvent OnBossFailed = new UnityEvent();
    
    
    public static readonly UnityEvent OnLootHatAppears = new UnityEvent();
    public static readonly UnityEvent OnLootHatFinished = new UnityEvent();

    public static readonly UnityEvent_LeftNotifType OnDebugNotificationRequest = new UnityEvent_LeftNotifType();

    public static readonly UnityEvent OnGiftReceived = new UnityEvent();
    
}
