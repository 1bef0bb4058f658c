/*
 * Popup that presents a discovered toy as a mystery box. OnInit fills in the toy's image and name
 * and plays the appear animation, which also replays whenever the object is enabled. Clicking the
 * box plays the open animation and hides the button, and exiting raises the toy-box-opened event
 * before closing.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class PopUpToyDiscovered : PopUpLogic
{
	[SerializeField] Image imgDiscoveredToy;
	[SerializeField] TextMeshProUGUI txtNameToy;
	[SerializeField] GameObject btnOpenBox;

	[SerializeField] Animation animDiscovery;

	public override void OnInit(Dictionary<string, object> data)
	{
		// Expects the key discoveredToy to hold an AToy; a missing key or a different type throws
		// here.
		AToy t = (AToy)data["discoveredToy"];

		AtlasCacher.SetSpriteToUIImage(imgDiscoveredToy, t.Image.name);
		txtNameToy.text = t.Name;

		DoEnter();
	}

	void DoEnter()
	{
		animDiscovery.Play("MisteryBoxAppears");
		btnOpenBox.SetActive(true);
	}

	public void OnClickBox()
	{
		animDiscovery.Play("MisteryBoxOpens");

		// Hiding the button stops the open animation from being triggered twice.
		btnOpenBox.SetActive(false);
	}

	public void OnClickExit()
	{
		GameEvents.OnToyBoxOpened.Invoke();
		OnClose.Invoke();
	}

	void OnEnable()
	{
		DoEnter();
	}
}
