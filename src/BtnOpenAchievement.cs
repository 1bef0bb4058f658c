/*
 * Button that opens the achievements list pop-up with an empty parameter dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class BtnOpenAchievement : BtnBehavior
{
    public override void OnClick()
    {
        PopUpsManager.Get().Show(EPopUp_Type.AchievementsList, new Dictionary<string, object>());
    }

}
