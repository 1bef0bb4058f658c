/*
 * Base class that routes the sibling Button's click to the overridable OnClick while enabled, and
 * unhooks it when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnBehavior : MonoBehaviour
{
	protected Button targetButton;

	private void OnEnable()
	{
		targetButton = GetComponent<Button>();
		targetButton.onClick.AddListener(OnClick);
	}

	private void OnDisable()
	{
		targetButton.onClick.RemoveListener(OnClick);
	}

	public virtual void OnClick()
	{ }
}
