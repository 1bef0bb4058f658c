/*
 * UnityEvent type that carries the clicked store button's config to its listeners.
 */
using UnityEngine.Events;

public class StoreButtonClick_Event : UnityEvent<AStoreButtonConfig>
{
}
