/*
 * Popup logic whose lifecycle hooks and OnInit override all have empty bodies, so opening it runs
 * no setup of its own.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopUpOptions : PopUpLogic
{
    void OnEnable()
    {
    }

    private void Initialize()
    {
    }

    void OnDisable()
    {
    }

    public override void OnInit(Dictionary<string, object> data)
    {
    }

    void OnPrestigeClick()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
