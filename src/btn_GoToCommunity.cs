/*
 * Opens the community page chosen by the serialized enum and logs a matching analytics event.
 */
using UnityEngine;

public class btn_GoToCommunity : MonoBehaviour
{
    [SerializeField] private ECommunityType communityType;
    
    public void OnClick()
    {
        // Only three values are handled, and any other value makes the click do nothing. The page
        // opens before the event is logged.
        switch (communityType)
        {
            case ECommunityType.Discord:
                Application.OpenURL("https://community.example/chat");
                AnalyticsManager.Get().LogEvent("TAP_BTN_INTRO_DISCORD");
                break;
            case ECommunityType.Facebook:
                Application.OpenURL("https://community.example/social");
                AnalyticsManager.Get().LogEvent("TAP_BTN_INTRO_FACEBOOK");
                break;
            case ECommunityType.Reddit:
                Application.OpenURL("https://community.example/forum");
                AnalyticsManager.Get().LogEvent("TAP_BTN_INTRO_REDDIT");
                break;
        }
       
    }
}
