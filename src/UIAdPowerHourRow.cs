using UnityEngine;

public class UIAdPowerHourRow : MonoBehaviour
{
    [SerializeField] private GameObject goIconDone;

    /// <summary>
    /// The done icon is shown when the row is not done, the reverse of the parameter.
    /// </summary>
    public void SetIsDone(bool done)
    {
        goIconDone.SetActive(!done);
    }
}
