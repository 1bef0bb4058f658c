/*
 * Health and reward data for the current clown, shared between the manager and the actor. Every
 * assignment to CurrentHealth recomputes FillRatio.
 */
using Sirenix.OdinInspector;

using UnityEngine;

public class FatClownData
{
    public HugeNumber TargetHealth = new HugeNumber(1);

    private HugeNumber currentHealth = new HugeNumber();
    public HugeNumber CurrentHealth
    {
        get => currentHealth;
        set
        {
            currentHealth = value;
            this.UpdateRatio();
        }
    }

    
    private float fillRatio;
    
	

    public float FillRatio => fillRatio;
    

    public HugeNumber MoneyToGrant = new HugeNumber(1);
    public bool IsBoss;

    
    /// <summary>
    /// Gives a ratio of 0 when the target is missing or not positive. Otherwise it clamps the
    /// proportion from HugeNumber.Proportion to 0..1.
    /// </summary>
    private void UpdateRatio()
    {
        if (this.TargetHealth != null) //In the first execution we have not target health, entity just constructed
        {
            if (this.TargetHealth.LessOrEqualsThan(HugeNumber.Zero()))
            {
                this.fillRatio = 0;
                return;
            }
        }
        else
        {
            this.fillRatio = 0;
            return;
        }
        

        //Porition of current in target 
        var rationNotSafe = HugeNumber.Proportion(this.CurrentHealth,this.TargetHealth);
        this.fillRatio = Mathf.Clamp01(rationNotSafe);
    }
}
