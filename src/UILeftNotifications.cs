/*
 * Keeps at most one side notification icon per ELeftNotificationType. OnEnable rebuilds the
 * type-to-config lookup and subscribes to gift and debug notification events. A repeat
 * notification of a type already shown refreshes that icon with the new config and action instead
 * of adding another. Clicking an icon runs its action, then removes and destroys the icon, freeing
 * the type for a new one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UILeftNotifications : MonoBehaviour {

    [SerializeField] Transform tContainerIcons;
    [SerializeField] UIOneLeftNotificationIcon prefabIcon;
    [SerializeField] AllLeftNotificationConfigs config;
    [SerializeField] Dictionary<ELeftNotificationType, UIOneLeftNotificationConfig> notifConfigsByType;

    Dictionary<ELeftNotificationType, UIOneLeftNotificationIcon> currentIcons;

    private void OnEnable()
    {
        // ToDictionary throws if two configs share a NotificationType, and AddNotification throws
        // for a type with no config.
        notifConfigsByType = config.AllConfigs.ToDictionary(c => c.NotificationType, c => c);
        // Made on the first enable only, so icons shown before a disable stay tracked.
        if (currentIcons == null) currentIcons = new Dictionary<ELeftNotificationType, UIOneLeftNotificationIcon>();

        GameEvents.OnGiftReceived.AddListener(OnGiftReceived);
        GameEvents.OnDebugNotificationRequest.AddListener(AddNotification);
    }

    private void OnDisable()
    {
        GameEvents.OnGiftReceived.RemoveListener(OnGiftReceived);
        GameEvents.OnDebugNotificationRequest.RemoveListener(AddNotification);
    }

    private void AddNotification(ELeftNotificationType type, System.Action actionToExecute)
    {
        if(currentIcons.ContainsKey(type))
        {
            currentIcons[type].Show(notifConfigsByType[type], actionToExecute);
            return;
        }

        UIOneLeftNotificationIcon newIcon = Instantiate(prefabIcon, tContainerIcons);
        newIcon.Show( notifConfigsByType[type] , actionToExecute);
        // Subscribed once per icon; a refreshed icon keeps this listener and receives only the new
        // action.
        newIcon.OnClicked.AddListener(OnButtonIconClicked);
        currentIcons.Add(type, newIcon);
    }

    private void OnButtonIconClicked(ELeftNotificationType type , System.Action action)
    {
        if(action != null)
        {
            action();
        }

        var icon = currentIcons[type];
        // The entry is removed before destroying, so the next notification of this type builds a
        // fresh icon.
        currentIcons.Remove(type);
        Destroy(icon.gameObject);
    }

    #region on received

    private void OnGiftReceived()
    {
        AddNotification(ELeftNotificationType.GiftReceived , OnGiftClicked_Action);
    }

    private void OnGiftClicked_Action()
    {
        Debug.Log("[NOTIFICATION] Gift Accepted");
    }
    #endregion
}
