using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The behaviour of one pop-up, beside its APopUp: Show passes it the pop-up's data, and it raises
/// OnClose to have the pop-up hidden.
/// </summary>
public abstract class PopUpLogic : MonoBehaviour
{
    public readonly UnityEvent OnClose = new UnityEvent();

    public abstract void OnInit(Dictionary<string, object> data);
}
