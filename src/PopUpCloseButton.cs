/*
 * Hooks its Button to play a click sound and close the topmost opened popup; remove-then-add
 * avoids duplicate listeners on re-enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpCloseButton : MonoBehaviour {

	void OnEnable () {
		Button btn = this.GetComponent<Button>();
		btn.onClick.RemoveListener(OnClick);
		btn.onClick.AddListener (OnClick);
	}
	
	public void OnClick () {
        CircusSoundManager.Get().PlaySFX_ButtonsAndTab();
        PopUpsManager.Get().CloseTop();
	}

}
