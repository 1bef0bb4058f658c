/*
 * Raises a static click event that the boot sequence waits on, then hides its popup container.
 */
using UnityEngine;
using UnityEngine.Events;

public class btn_BootWelcomeDone : MonoBehaviour
{

    [SerializeField] private GameObject allContainer;
    
    public static readonly UnityEvent OnClicked = new UnityEvent();

    public void OnClick()
    {
        OnClicked.Invoke();
        allContainer.SetActive(false);
    }
}
