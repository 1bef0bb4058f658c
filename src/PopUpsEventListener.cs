/*
 * Turns two game events into popups: an offline-progress result opens WelcomeBack and a discovered
 * toy opens ToyDiscovered. Each gets a data dictionary that APopUp.Show passes to the popup
 * logic's OnInit. Subscriptions last only while this component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpsEventListener : MonoBehaviour
{
    void OnEnable()
    {
        GameEvents.ShowOfflinePopUp.AddListener(this.OnOfflineCalculated);
        GameEvents.OnToyDiscovered.AddListener(this.OnToyToyDiscoveredHandler);
    }

    void OnDisable()
    {
        GameEvents.ShowOfflinePopUp.RemoveListener(this.OnOfflineCalculated);
        GameEvents.OnToyDiscovered.RemoveListener(this.OnToyToyDiscoveredHandler);
    }

    void OnOfflineCalculated(int stages, HugeNumber money, HugeNumber damage)
    {
        // The popup logic reads these values by key, so renaming a key here needs the same change
        // where it is read.
        var childrenData = new Dictionary<string, object>()
        {
            {"stages" , stages},
            {"money" , money},
            {"damage" , damage},
        };

        PopUpsManager.Get().Show(EPopUp_Type.WelcomeBack, childrenData);
    }

    void OnToyToyDiscoveredHandler(AToy toy)
    {
        var childrenData = new Dictionary<string, object>()
        {
            {"discoveredToy" , toy}
        };

        PopUpsManager.Get().Show(EPopUp_Type.ToyDiscovered, childrenData);
    }
}
