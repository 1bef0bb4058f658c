/*
 * Static events for saving data, logging info and remote calls; GlobalEventsCleaner clears their
 * listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnLineEvents
{
    public static readonly UnityEvent SaveAllData = new UnityEvent();
    public static readonly UnityEventString SaveDataForKey = new UnityEventString();
    public static readonly UnityEventData LogInfo = new UnityEventData();
    public static readonly UnityEventRemoteProcedure DoRemoteCall = new UnityEventRemoteProcedure();
}
