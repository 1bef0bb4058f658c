/*
 * Defines an asset holding a list of left-notification setups. Each setup pairs a notification
 * type with an icon and a flag for whether it uses a breadcrumb number, all set in the inspector
 * and read through properties.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UILeftNotif Setup", menuName = "Obremex/UI Left Notif Setup", order = 1)]
public class AllLeftNotificationConfigs : ScriptableObject
{
    public System.Collections.Generic.List<UIOneLeftNotificationConfig> AllConfigs;
}

[System.Serializable]
public class UIOneLeftNotificationConfig
{
    [SerializeField] private ELeftNotificationType notificationType;
    public ELeftNotificationType NotificationType => notificationType;
    [SerializeField] private bool usesBreadCrumbsNumber;
    public bool UsesBreadCrumbsNumber => usesBreadCrumbsNumber;
    [SerializeField] private Sprite imgIcon;
    public Sprite ImgIcon => imgIcon;
}
