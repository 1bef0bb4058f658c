/*
 * Opens the help pop-up for the key string set in the inspector when clicked.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{
    [SerializeField] private string helpToOpen;


    public void OnClick()
    {
        PopUpHelp.Show(helpToOpen);
    }
}
