/*
 * Lazily finds the scene's overlay component on the first Get, caches its first child Canvas
 * object (found even when inactive), and Show and Hide switch that canvas on or off.
 */
using UnityEngine;

public class BlackLoadingOverlay : MonoBehaviour
{
    private static BlackLoadingOverlay instance;
    private GameObject canvasOverlay;

    public static BlackLoadingOverlay Get()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<BlackLoadingOverlay>();
            instance.canvasOverlay = instance.transform.GetComponentInChildren<Canvas>(true).gameObject;
        }

        return instance;
    }

    public void Show()
    {
        canvasOverlay.SetActive(true);
    }

    public void Hide()
    {
        canvasOverlay.SetActive(false);
    }
}
