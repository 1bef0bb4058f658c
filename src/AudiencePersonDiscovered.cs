/*
 * Popup logic that shows a discovered audience person's image and name, read from
 * data["discoveredPerson"]. On exit it raises the acceptance game event before asking its popup to
 * close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AudiencePersonDiscovered : PopUpLogic
{
    [SerializeField] Image imgDiscoveredPerson;
    [SerializeField] TextMeshProUGUI txtNamePerson;

    [SerializeField] Animation animDiscovery;

    public override void OnInit(Dictionary<string, object> data)
    {
        // A missing key throws, and a value of another type casts to null and fails on the next
        // line.
        AAudiencePerson discoveredPerson = data["discoveredPerson"] as AAudiencePerson;
        AtlasCacher.SetSpriteToUIImage(imgDiscoveredPerson, discoveredPerson.Settings.Image.name);
        txtNamePerson.text = discoveredPerson.Settings.Name;
    }

    public void OnClickExit()
    {
        GameEvents.OnNewAudiencePersonAccepted.Invoke();
        OnClose.Invoke();
    }

}
