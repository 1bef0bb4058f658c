/*
 * Shows the help pop-up. Show packs the key into the data dictionary and asks the pop-up manager
 * to open it. OnInit then activates only the child named 'help_' plus that key.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpHelp : PopUpLogic
{
    public const string HELP_TOYS = "toys";
    public const string HELP_PRESTIGE = "prestige";
    public const string HELP_TIMMIES = "timmies";

    [SerializeField] private Transform allChildrenHelps;


    public static void Show(string type)
    {
        Dictionary<string, object> dataPop = new Dictionary<string, object>
        { { "helpType", type } };

        PopUpsManager.Get().Show(EPopUp_Type.HelpPopUp, dataPop);
    }

    public override void OnInit(Dictionary<string, object> data)
    {
        // For example, 'toys' shows only the child 'help_toys'. A key with no matching child
        // leaves all children hidden.
        string helpTypeReceived = data["helpType"] as string;

        for (int i = 0; i < allChildrenHelps.childCount; i++)
        {
            GameObject go = allChildrenHelps.GetChild(i).gameObject;
            go.SetActive(go.name == "help_" + helpTypeReceived);
        }
    }
}
