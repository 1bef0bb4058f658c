/*
 * Singleton that slides its container vertically over 0.4 seconds: down to the bottom reference on
 * Show and up to the top reference on Hide.
 */
using DG.Tweening;
using UnityEngine;

public class TelonController : WMonoSingleton<TelonController> 
{
    [SerializeField]
    private GameObject goContainer;

    [SerializeField] 
    private Transform tTopRef;

    [SerializeField] 
    private Transform tBotRef;

    public void Show()
    {
        goContainer.transform.DOMoveY(tBotRef.position.y, 0.4f);
    }
    
    public void Hide()
    {
        goContainer.transform.DOMoveY(tTopRef.position.y, 0.4f);
    }
}
