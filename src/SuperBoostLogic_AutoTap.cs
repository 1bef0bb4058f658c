/*
 * Auto-tap unlock effector that exists for as long as the boost does, but is unlocked and active
 * only while the boost is active.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SuperBoost_AutoTap_Logic", menuName = "Obremex/SuperBoost/AutoTap", order = 2)]
public class SuperBoostLogic_AutoTap : ASuperBoostLogic
{
    [SerializeField]    private OneEffectorTypeConfig_Unlock effectorUnlockAutoTapConfig;
    private EffectorUnlockable effector;

    public override void Initialize()
    {
        effector = new EffectorUnlockable(effectorUnlockAutoTapConfig, "unlock_AutoTap", false);
    }

    public override void Tick()
    {
        // Both flags follow the boost, so expiry locks the feature again.
        effector.IsUnlocked = MySuperBoost.GetIsActive();
        effector.IsActive = MySuperBoost.GetIsActive();
    }
}
