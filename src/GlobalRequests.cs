/*
 * Static request events that ask listeners to kill the current clown, add a stage or jump worlds.
 */
using UnityEngine.Events;

public class GlobalRequests
{
    public static readonly UnityEvent KillCurrentClown = new UnityEvent();
    public static readonly UnityEvent AddStage = new UnityEvent();
    public static readonly UnityEvent JumpNextWorld = new UnityEvent();
}
