/*
 * Gold multiplier effector for clowns, switched on and off each tick so that it follows the owning
 * super boost's active state.
 */
using UnityEngine;

/// <summary>
/// While the boost is active all clowns' gold gets the marketing ads multiplier.
/// </summary>
[CreateAssetMenu(fileName = "SuperBoostLogic_AdsPower", menuName = "Obremex/SuperBoost/AdsPower", order = 2)]
public class SuperBoostLogic_AdsPower : ASuperBoostLogic
{
    [SerializeField] private OneEffectorTypeConfig_Maths effectorClownsGoldConf;
    private EffectorMaths effectorClownsGold;

    public override void Initialize()
    {
        effectorClownsGold = new EffectorMaths(effectorClownsGoldConf, "superBoost_AdsPower_ClownsGold", effectorClownsGoldConf.ValueWhenNone);
        // The multiplier comes from the global settings and is set once here; later ticks only
        // toggle IsActive.
        effectorClownsGold.SetValue(AllGameSettings.Get()._SUPER_BOOSTS_.ADSPOWER_GOLD_MULTIPLIER_BASE);
    }

    public override void Tick()
    {
        effectorClownsGold.IsActive = MySuperBoost.GetIsActive();
    }
}
