/*
 * Button that opens the prestige pop-up with an empty parameter dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class BtnOpenPrestigeScreen : BtnBehavior
{
    public override void OnClick()
    {
        PopUpsManager.Get().Show(EPopUp_Type.Prestige, new Dictionary<string, object>());
    }

}
