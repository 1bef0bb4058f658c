using UnityEngine;

/// <summary>
/// A notification that comes as a GameObject preesnted to the player to show that something has to be seen on its localisation in canvas.
/// </summary>
public class SignalBreadCrumb : MonoBehaviour
{
    [SerializeField] private ESignalBreadCrumb_Type signalType;

    [SerializeField] private GameObject goSignal;

    /// <summary>
    /// Shows its signal object whenever the manager flags this type; polled every frame.
    /// </summary>
    private void Update()
    {
        if (!GameInstance.IsInitialized()) return;
        bool shouldEnableThis = SignalBreadCrumbsManager.Get().GetShouldNotif(signalType);

        goSignal.SetActive(shouldEnableThis);
    }
}
