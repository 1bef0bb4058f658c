/*
 * Registers with the tap manager when enabled; on a tap it collects its coin and unregisters
 * itself.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class ACoinTapDetector : MonoBehaviour, ITappable
{
    [SerializeField] private ACoin myCoin;
    
    private void OnEnable()
    {
        TapManager.Get().AddTrackTappable(this);
    }

    public void OnTap()
    {
        myCoin.OnTap();
        TapManager.Get().RemoveTrackTappable(this);
    }
}
