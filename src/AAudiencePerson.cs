/*
 * Tracks one audience member's level and drives two effectors from its settings: an active one
 * that applies while the member's skill runs and a passive one that applies otherwise. The
 * constructor builds each as a maths effector or an unlockable one according to the config type.
 * Tick, called each frame by AudienceManager, recomputes the maths values and switches which
 * effector is on. Level is the only state saved and restored.
 */
using UnityEngine;

public class AAudiencePerson : ISaveableNonRoot
{
	public AAudiencePersonSettings Settings;
	public double Level;
	AbstractEffector effectorActive, effectorPassive;
	public bool IsSelected,IsSkillActivated;
	public  AbstractEffector EffectorActive { get { return effectorActive; } }
	public  AbstractEffector EffectorPassive { get { return effectorPassive; } }
	HugeNumber ActiveValue;
	HugeNumber PassiveValue;

	public HugeNumber GetActiveEffectorValue()
	{
		return ActiveValue;
	}
	public HugeNumber GetPassiveEffectorValue()
	{
		return PassiveValue;
	}

	public bool IsDiscovered() { return Level > 0; }
	
	public AAudiencePerson(AAudiencePersonSettings personSettings)
	{
		Settings = personSettings;
		
		if (personSettings.EffectorConfig_Active is OneEffectorTypeConfig_Maths)
		{
				effectorActive=new EffectorMaths(personSettings.EffectorConfig_Active as OneEffectorTypeConfig_Maths, "AudAct_" + Settings.StringID, (HugeNumber)1d);
		}
		else
		{
					effectorActive=new EffectorUnlockable(personSettings.EffectorConfig_Active as OneEffectorTypeConfig_Unlock, "AudAct_" + Settings.StringID, false);
		}
		
		if (personSettings.EffectorConfig_Passive is OneEffectorTypeConfig_Maths)
		{
				effectorPassive=new EffectorMaths(personSettings.EffectorConfig_Passive as OneEffectorTypeConfig_Maths, "AudAct_" + Settings.StringID, (HugeNumber)1d);
				// Returning here keeps the unlockable branch below for non-maths passive configs
				// only.
				return;
		}
			effectorPassive=new EffectorUnlockable(personSettings.EffectorConfig_Passive as OneEffectorTypeConfig_Unlock, "AudAct_" + Settings.StringID, false);
	}

	public void Tick()
	{
		// Level is capped at 1, so repeat discoveries add nothing: with base 2, increment 3 and
		// level 4, the value is 2 + 3 × 1 = 5.
		var levelWithoutOverFlow = System.Math.Min(1, Level);

		if (Settings.EffectorConfig_Active is  OneEffectorTypeConfig_Maths)
		{
			var config = (Settings.EffectorConfig_Active as OneEffectorTypeConfig_Maths);
			// An undiscovered person (Level 0 or less) gets the config's ValueWhenNone instead of
			// this computed value.
			ActiveValue=(HugeNumber)(Settings.BaseEffect_Active + Settings.Increment_Active * levelWithoutOverFlow);
			// The AudiencePower effector is left unscaled so it is not multiplied by its own
			// value; the other maths effectors here are scaled by it.
			if(config.EffectorType!=EEffectorMathsType.AudiencePower)ActiveValue*=EffectorsController.Get().GetValue(EEffectorMathsType.AudiencePower);
			(effectorActive as EffectorMaths).SetValue(Level <= 0 ?(HugeNumber) config.ValueWhenNone : ActiveValue);
		}
		
		// The passive effector below gets the opposite flag, so exactly one of the pair is on at a
		// time.
		effectorActive.IsActive = IsSkillActivated;

		if (Settings.EffectorConfig_Passive is OneEffectorTypeConfig_Maths)
		{
			var config = (Settings.EffectorConfig_Passive as OneEffectorTypeConfig_Maths);
			PassiveValue=(HugeNumber)(Settings.BaseEffect_Passive + Settings.Increment_Passive * levelWithoutOverFlow);
			if(config.EffectorType!=EEffectorMathsType.AudiencePower)  PassiveValue*=EffectorsController.Get().GetValue(EEffectorMathsType.AudiencePower);
			(effectorPassive as EffectorMaths).SetValue(Level<=0?(HugeNumber)config.ValueWhenNone:PassiveValue);
		}
		
		effectorPassive.IsActive = !IsSkillActivated;
	}

	public object GetSaveObject()
	{
		return new AAudienceSaveObject {ID = Settings.StringID, L = Level.ToString()};
	}

	public void LoadFromSavableObject(SavableObject savedObject)
	{
		var saved = savedObject as AAudienceSaveObject;
		// Level is carried as text in L and parsed back into a double here.
		Level = double.Parse(saved.L);
	}
}
