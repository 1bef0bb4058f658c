using UnityEngine;

/// <summary>
/// Logic with no per-frame effect on the boost.
/// </summary>
[CreateAssetMenu(fileName = "SuperBoostLogic_AdsPower", menuName = "Obremex/SuperBoost/AdsPower", order = 2)]
public class SuperBoostLogic_AdsPower : ASuperBoostLogic
{
    public override void Initialize()
    {
       
    }

    public override void Tick()
    {
    }
}
