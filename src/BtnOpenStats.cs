/*
 * Button that opens the stats pop-up with an empty parameter dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class BtnOpenStats : BtnBehavior
{
    public override void OnClick()
    {
        PopUpsManager.Get().Show(EPopUp_Type.ShowStats, new Dictionary<string, object>());
    }

}
