/*
 * Tab button that plays a sound and raises the static OnBtnClicked event with itself; Select
 * toggles its expanded graphic and tints its icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BottomTabButton : MonoBehaviour
{
    [SerializeField] GameObject selectedExpandedTab;
    [SerializeField] Image imgIcon;
    [SerializeField] BottomPanelType panelType;
    public BottomPanelType PanelType => panelType;


    
    public delegate void OnClicked_Delegate(BottomTabButton tabButton);

    /// <summary>
    /// The empty default lets it be invoked with no subscribers.
    /// </summary>
    public static OnClicked_Delegate OnBtnClicked = (BottomTabButton) => { };

    public void OnClicked()
    {
        WMonoSingleton<CircusSoundManager>.Get().PlaySFX_ButtonsAndTab();
        OnBtnClicked(this);
    }

    public void Select(bool isSelected)
    {
        selectedExpandedTab.SetActive(isSelected);
        // Unselected icons turn black at 30% alpha.
        imgIcon.color = isSelected? Color.white : new Color(0,0,0,0.3f);
    }
    
}
