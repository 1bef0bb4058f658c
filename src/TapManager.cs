/*
 * Keeps a lazily found TapManager and hooks EasyTouch touch-start and touch-up events while
 * enabled. Each touch-up becomes GameEvents.OnPlayerTapUp. It also holds a list of ITappable
 * objects that callers add and remove.
 */
using System.Collections.Generic;
using UnityEngine;
using DigitalRubyShared;
using HedgehogTeam.EasyTouch;

public partial class TapManager : MonoBehaviour
{
	private static TapManager instance;

	[SerializeField]
	private Camera tapCamera;

	private TapGestureRecognizer tapGesture;
	private TapGestureRecognizer oneFingerTap;

	private List<ITappable> registeredTappables;

	public static TapManager Get()
	{
		// Falls back to a scene search, so Get can return the component before any other code has
		// assigned it.
		if(instance == null)
		{
			instance = FindObjectOfType<TapManager>();
		}
		return instance;
	}

	void Start()
	{
		// The list is created in Start, so tappables can be added or removed only after Start has
		// run.
		registeredTappables = new List<ITappable>();
	}

	private void OnDestroy()
	{
		instance = null;
	}


	#region NEW

	void OnEnable()
	{
		EasyTouch.On_TouchStart += TapGestureCallback;
		EasyTouch.On_TouchUp += TapUpCallback;
	}


	/// <summary>
	/// Mirrors OnEnable so a disabled manager receives no EasyTouch callbacks.
	/// </summary>
	void OnDisable()
	{
		EasyTouch.On_TouchStart -= TapGestureCallback;
		EasyTouch.On_TouchUp -= TapUpCallback;
	}

	private void TapUpCallback(Gesture gesture)
	{
        GameEvents.OnPlayerTapUp.Invoke();
    }

    #endregion

    #region Track tappables

    public void AddTrackTappable(ITappable tappable)
	{
		registeredTappables.Add(tappable);
	}

	public void RemoveTrackTappable(ITappable tappable)
	{
		registeredTappables.Remove(tappable);
	}

	#endregion


}
