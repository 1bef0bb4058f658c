/*
 * Singleton that keeps at most one bottom tab open. It collects the child tabs and buttons, maps
 * each tab by its BottomPanelType asset, and reacts to the static button-click and close events.
 * The button highlights follow whichever tab is selected. Start builds the map that the event
 * handlers index into.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// Asset that identifies a panel; tabs and buttons match when they reference the same asset, and
/// its string is logged when a tab shows.
/// </summary>
[CreateAssetMenu(fileName = "EType BottomPanel", menuName = "Obremex/Types/BottomPanelType", order = 1)]
public class BottomPanelType : ScriptableObject
{
    public string AnalyticEventString;
}
public class BottomSubPanels : WMonoSingleton<BottomSubPanels>
{
    public List<BottomTabButton> allButtons;
    public List<BottomTab> bottomTabs;
    Dictionary<BottomPanelType, BottomTab> TabsByType;
    BottomTab selectedTab;

    void Start()
    {
        selectedTab = null;
        // The true argument also collects inactive children, because tabs are hidden by being
        // deactivated.
        bottomTabs = GetComponentsInChildren<BottomTab>(true).ToList();
        allButtons = GetComponentsInChildren<BottomTabButton>(true).ToList();

        // Throws if two tabs share a panel type.
        TabsByType = bottomTabs.ToDictionary(x => x.PanelType,
                                            x => x);

        foreach (var tab in TabsByType)
        {
            tab.Value.Init();
            tab.Value.Hide(false);
        }

    }

    private void OnEnable()
    {
        // The delegates are static, so this object subscribes while enabled and unsubscribes when
        // disabled.
        BottomTabButton.OnBtnClicked += OnTabSelected;
        BottomTab.OnBtnCloseClicked += OnTabsClosed;
    }

    private void OnDisable()
    {
        BottomTabButton.OnBtnClicked -= OnTabSelected;
        BottomTab.OnBtnCloseClicked -= OnTabsClosed;
    }

    /// <summary>
    /// Shows each tab for five frames and then hides it again. Show calls LogEvent, and
    /// BlockRequests stays true for the whole loop.
    /// </summary>
    public IEnumerator InitializeAll()
    {
        AnalyticsManager.BlockRequests = true;
        foreach(var tab in bottomTabs)
        {
            tab.Show(false);
            for (int i = 0; i < 5; i++)
            {
                yield return null;
            }
            tab.Hide(false);
        }
        AnalyticsManager.BlockRequests = false;
    }


    void OnTabsClosed()
    {
        if (selectedTab != null)
            selectedTab.Hide(true);
        
        selectedTab = null;
        UpdateButtons();
    }

    void OnTabSelected(BottomTabButton tabButton)
    {
        //selected a tab already open
        if (selectedTab != null)
        {
            // re-select, close tab
            if(selectedTab.PanelType == tabButton.PanelType)
            {
                selectedTab.Hide(true);
                selectedTab = null;

            } //select another kind of tab
            else
            {
                // Switching between tabs happens without animation; only opening from none and
                // closing the same tab animate.
                selectedTab.Hide(false);
                // Throws KeyNotFoundException if the button's panel type has no tab.
                selectedTab = TabsByType[tabButton.PanelType];
                selectedTab.Show(false);
            }
        }
        else //none of the tabs are open, open current tab
        {
            selectedTab = TabsByType[tabButton.PanelType];
            selectedTab.Show(true);
        }

        UpdateButtons();
        
    }


    /// <summary>
    /// With no tab selected, every button is drawn unselected.
    /// </summary>
    void UpdateButtons()
    {
        allButtons.ForEach(btn =>
        {
            if (selectedTab == null)
                btn.Select(false);
            else
                btn.Select(selectedTab.PanelType == btn.PanelType);
        });

    }
}
