/*
 * Editor-created asset describing one audience member: its ID, picture and name, its active and
 * passive effector configs, and the base and per-level numbers that AAudiencePerson.Tick combines.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AAudiencePerson New", menuName = "Obremex/AAudiencePerson", order = 1)]
public class AAudiencePersonSettings : ScriptableObject
{
	public bool UseThis;
	public string StringID;
	public Sprite Image;
	public string Name;
	
	public OneEffectorTypeConfig EffectorConfig_Active;
	public OneEffectorTypeConfig EffectorConfig_Passive;

	public double BaseEffect_Active;
	public double Increment_Active;
	public  double BaseEffect_Passive;
	public  double Increment_Passive;
}
