/*
 * Two multiplier effectors, clown speed and all timmies power, are created in Initialize from
 * Inspector values that default to 2. Each tick then toggles both together to match the boost's
 * active state.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SuperBoost_SpawnAndPower_Logic", menuName = "Obremex/SuperBoost/SpawnAndPower", order = 2)]
public class SuperBoostLogic_SpawnAndPower : ASuperBoostLogic
{
    [SerializeField] double clownSpeedMultiplier = 2;
    [SerializeField] double timmiesPowerMultiplier = 2;

    [SerializeField] private OneEffectorTypeConfig_Maths effectorClownsSpeedConf;
    [SerializeField] private OneEffectorTypeConfig_Maths effectorAllTimmiesPowerConf;
    private EffectorMaths effectorClownsSpeed;
    private EffectorMaths effectorAllTimmiesPower;

    public override void Initialize()
    {
        // Each effector starts from its config's ValueWhenNone and is then given the multiplier;
        // only IsActive changes after this.
        effectorClownsSpeed = new EffectorMaths(effectorClownsSpeedConf, "superBoost_ClownsSpeed", effectorClownsSpeedConf.ValueWhenNone);
        effectorClownsSpeed.SetValue(clownSpeedMultiplier);

        effectorAllTimmiesPower = new EffectorMaths(effectorAllTimmiesPowerConf, "superBoost_TimmiesPower", effectorAllTimmiesPowerConf.ValueWhenNone);
        effectorAllTimmiesPower.SetValue(timmiesPowerMultiplier);
    }

    public override void Tick()
    {
        effectorClownsSpeed.IsActive = MySuperBoost.GetIsActive();
        effectorAllTimmiesPower.IsActive = MySuperBoost.GetIsActive();
    }
}
