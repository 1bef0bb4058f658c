/*
 * Logs a tap event, then opens the app's store page.
 */
using UnityEngine;

public class btn_GoToStore : MonoBehaviour
{
    public void OnClick()
    {
        AnalyticsManager.Get().LogEvent("TAP_GO_STORE_UPDATE");
        Application.OpenURL("https://store.example/apps/sample-game");
    }
}
