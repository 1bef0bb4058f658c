/*
 * One clickable notification icon. Show stores its config and action, sets the sprite, and shows a
 * breadcrumb count only when the config allows it and the count is positive. OnClick raises
 * OnClicked with the config's type and the stored action.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIOneLeftNotificationIcon : MonoBehaviour {

	[SerializeField] GameObject goBreadCrumb;
	[SerializeField] TextMeshProUGUI txtBreadCrumbValue;
	[SerializeField] Image imgNotificationIcon;
	
	public readonly GameEvents.UnityEvent_LeftNotifType OnClicked = new GameEvents.UnityEvent_LeftNotifType();

	System.Action actionOnClick;
	UIOneLeftNotificationConfig config;

	private void OnDestroy()
	{
		OnClicked.RemoveAllListeners();
	}

	public void Show(UIOneLeftNotificationConfig config, Action onClickAction, int breadcrumQty = 0)
	{
		this.config = config;
		actionOnClick = onClickAction;
		AtlasCacher.SetSpriteToUIImage(imgNotificationIcon, config.ImgIcon.name);
		
		goBreadCrumb.SetActive(config.UsesBreadCrumbsNumber && (breadcrumQty > 0));

		if(goBreadCrumb.activeSelf)
		{
			txtBreadCrumbValue.text = breadcrumQty.ToString();
		}
	}

	public void OnClick()
	{
		// Show must run first, since config is dereferenced here.
		OnClicked.Invoke(config.NotificationType , this.actionOnClick );
	}
}
