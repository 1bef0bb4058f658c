/*
 * Base class that caches the sibling TextMeshProUGUI on every enable for subclasses.
 */
using TMPro;
using UnityEngine;

public class UITextBinder : MonoBehaviour
{
	protected TextMeshProUGUI textField;

	private void OnEnable()
	{
		textField = GetComponent<TextMeshProUGUI>();
	}
}
