/*
 * Button behavior that opens the Options popup with empty data on click.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIBtn_OpenOptions : BtnBehavior
{
	public override void OnClick()
	{	
		PopUpsManager.Get().Show(EPopUp_Type.Options);
	}	
}
