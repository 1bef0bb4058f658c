/*
 * Declares an empty ScriptableObject type that designers can create as an asset from the editor
 * menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EType TimmyBehavior", menuName = "Obremex/Types/TimmyBehavior", order = 1)]
public class EType_TimmyBehavior : ScriptableObject 
{

}
