using HedgehogTeam.EasyTouch;
using UnityEngine;

public partial class TapManager
{
	/// <summary>
	/// Picks from tapCamera at the touch: a registered tappable on the object hit gets the tap;
	/// a touch that hits none is the player's tap.
	/// </summary>
	private void TapGestureCallback(Gesture gesture)
	{
		RaycastHit hit;
		if (Physics.Raycast(tapCamera.ScreenPointToRay(gesture.position), out hit))
		{
			ITappable tappable = registeredTappables.Find(t => ((Component)t).gameObject == hit.collider.gameObject);
			if (tappable != null)
			{
				tappable.OnTap();
				return;
			}
		}
		GameEvents.OnPlayerTap.Invoke();
	}
}
